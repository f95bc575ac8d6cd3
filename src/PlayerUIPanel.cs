/*
 * Player HUD: shows weapon and air value sprites, and a death image whose button quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIPanel : MonoBehaviour
{
    public Image WeaponImage;
    public Image WeaponValueImage;
    public Image AirImage;
    public Image AirValueImage;
    public Image DieImage;
    public Button button;

    public void ShowDieImage()
    {
        DieImage.gameObject.SetActive(true);
        button.onClick.AddListener(ButtonOnClick);
    }

    void ButtonOnClick()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void UpdateImage(int weaponValue, int airValue)
    {
        // Looks up sprites by value; for example, weaponValue 3 loads UI/W3. A missing sprite
        // loads as null, and the current sprite stays.
        var weaponSprite = Resources.Load<Sprite>("UI/W" + weaponValue.ToString());
        var airSprite = Resources.Load<Sprite>("UI/A" + airValue.ToString());
        if (weaponSprite != null)
        {
            WeaponValueImage.sprite = weaponSprite;
        }

        if (airSprite != null)
        { 
            AirValueImage.sprite = airSprite;
        }
    }


}
