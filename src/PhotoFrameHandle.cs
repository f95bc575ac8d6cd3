using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hides the small photo and grows the large one from zero to its authored scale over about a
/// second.
/// </summary>
public class PhotoFrameHandle : MonoBehaviour
{
    public int PhotoFrameNumber = -1;
    public SpriteRenderer Photo;
    public SpriteRenderer BigPhoto;
    private Vector3? authoredScale;
    public void LookPhoto(){
        Photo.gameObject.SetActive(false);
        StartCoroutine(MagnifyPhoto());
    }

    private IEnumerator MagnifyPhoto(){
        BigPhoto.gameObject.SetActive(true);
        // The authored scale is captured once, before the first zeroing, so it must be set in the
        // scene; calling again mid-animation still grows to it.
        authoredScale ??= BigPhoto.transform.localScale;
        var targetScale = authoredScale.Value;
        BigPhoto.transform.localScale = new Vector3(0, 0, BigPhoto.transform.localScale.z);
        var currentTime = 0f;
        while(currentTime <= 1){
            // Lerping from the current scale with a rising t eases out and reaches the target
            // early; the final assignment snaps it exactly.
            BigPhoto.transform.localScale = Vector3.Lerp(BigPhoto.transform.localScale, targetScale, currentTime);
            currentTime += Time.deltaTime;
            yield return null;
        }
        BigPhoto.transform.localScale = targetScale;
    }

    public void TakeBackPhoto(){
        Photo.gameObject.SetActive(true);
        BigPhoto.gameObject.SetActive(false);
    }
}
