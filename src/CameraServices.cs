using UnityEngine;

/// <summary>
/// Follows this object's position plus Offset with frame-rate-scaled smoothing.
/// </summary>
public class CameraServices : MonoBehaviour
{
    public float LerpSpeed=1f;
    public Vector3 Offset=new Vector3(0,0,-5);
    private Camera camera;
    // Start is called before the first frame update
    void Start()
    {
        camera = Camera.main;
    }

    // Update is called once per frame
    void LateUpdate()
    {
       Vector3 targetPosition = transform.position + Offset;
       
       // 使用线性插值计算摄像机的位置
       Vector3 lerpedPosition = Vector3.Lerp(camera.transform.position, targetPosition, LerpSpeed * Time.deltaTime);
       
       // 更新摄像机的位置
       camera.transform.position = lerpedPosition;
    }
}
