/*
 * Builds and removes the bag screen, and swaps the equipped weapon. OpenBag shows the three
 * panels. It puts a copy of the equipped weapon's prefab into the current-weapon slot, and one
 * icon per entry of TheGameManager.BagWeaponList under the weapons panel. It records each icon in
 * bagGoList. CheckBag swaps in a dropped BagWeapon that lands near the slot, updates the game
 * manager's current weapon and bag list, rebuilds the player and refreshes the UI. CloseBag
 * destroys the equipped copy and everything in bagGoList and hides the panels, so OpenBag must run
 * before CloseBag or CheckBag.
 */
using CommonFramework.Runtime;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;


public class BagSystem : MonoBehaviour
{
    public GameObject MaterialsImage;
    public GameObject WeaponsImage;
    public GameObject RootImage;
    /// <summary>
    /// Slot that shows the equipped weapon; its position is also the drop target that CheckBag
    /// measures against.
    /// </summary>
    public RectTransform CurrentWeaponImage;
    public Image PlayerImage;

    public Button Button;
    List<BagMaterial> BagMaterialList;
    List<BagWeapon> BagWeaponList;

    /// <summary>
    /// Weapon instance currently in the slot; CheckBag replaces it with the dropped weapon and
    /// CloseBag destroys it.
    /// </summary>
    BagWeapon ActiveBagHandle;
    /// <summary>
    /// Weapon instances under the weapons panel; OpenBag creates the list fresh so that CloseBag
    /// can destroy every one of them.
    /// </summary>
    List<GameObject> bagGoList;

    private void Start()
    {
        // The button opens the bag through TheGameManager.OpenBag rather than by calling this
        // class's OpenBag directly.
        Button.onClick.AddListener(MonoSingleton<TheGameManager>.Instance.OpenBag);
    }

    private void Update()
    {
        
    }

    public void OpenBag()
    {
        MaterialsImage.SetActive(true);

        WeaponsImage.SetActive(true);

        RootImage.SetActive(true);

        // Both the slot's prefab and the player portrait follow the game manager's current weapon;
        // Knife and Ant are the only values handled.
        switch (MonoSingleton<TheGameManager>.Instance.CurrentWeapon)
        {
            case BagWeaponType.Knife:
                // Resources.Load returns the prefab asset; GetComponent takes its BagWeapon, so
                // Instantiate returns the clone's BagWeapon.
                var knifeResource = Resources.Load("KnifeWeapon").GetComponent<BagWeapon>();
                ActiveBagHandle = GameObject.Instantiate(knifeResource);
                PlayerImage.sprite = Resources.Load<Sprite>("KnifePlayerUI");
                break;
            case BagWeaponType.Ant:
                var antResource = Resources.Load("AntWeapon").GetComponent<BagWeapon>();
                ActiveBagHandle = GameObject.Instantiate(antResource);
                PlayerImage.sprite = Resources.Load<Sprite>("AntPlayerUI");
                break;
        }

        // Locks the equipped copy so it can't be dragged; BagWeapon ignores pointer events while
        // IsActive is false.
        ActiveBagHandle.IsActive = false;
        // SetParent keeps the world position, so the position and rotation are then copied from
        // the slot to snap the copy into place.
        ActiveBagHandle.transform.SetParent(CurrentWeaponImage);
        ActiveBagHandle.transform.position = CurrentWeaponImage.transform.position;
        ActiveBagHandle.transform.rotation = CurrentWeaponImage.transform.rotation;

        // Duplicate entries in BagWeaponList give one icon each; for example, [Knife, Knife]
        // creates two knife icons.
        bagGoList = new List<GameObject>();
        foreach (var item in MonoSingleton<TheGameManager>.Instance.BagWeaponList)
        {
            switch (item)
            {
                case BagWeaponType.Knife:
                    var knifeResource1 = Resources.Load("KnifeWeapon").GetComponent<BagWeapon>();
                    knifeResource1 = GameObject.Instantiate(knifeResource1);
                    knifeResource1.transform.SetParent(WeaponsImage.transform);
                    bagGoList.Add(knifeResource1.gameObject);
                    break;
                case BagWeaponType.Ant:
                    var antResource1 = Resources.Load("AntWeapon").GetComponent<BagWeapon>(); 
                    antResource1 = GameObject.Instantiate(antResource1);
                    antResource1.transform.SetParent(WeaponsImage.transform);
                    bagGoList.Add(antResource1.gameObject);
                    break;
            }
        }

    }


    public void CloseBag()
    {
        // The equipped copy enters bagGoList only once it is swapped out, so it is destroyed
        // separately here.
        Destroy(ActiveBagHandle.gameObject);

        foreach (var item in bagGoList)
        {
            Destroy(item);
        }
        bagGoList.Clear();

        MaterialsImage.SetActive(false);
        WeaponsImage.SetActive(false);
        RootImage.SetActive(false);
    }


    /// <summary>
    /// Receives a dropped weapon's world position. A drop less than 40 units from the slot swaps
    /// that weapon in; any other drop sends it back to where its drag began.
    /// </summary>
    public void CheckBag(Vector2 vector2, BagWeapon bagWeapon)
    {
        if (Vector2.Distance(vector2, (CurrentWeaponImage.transform.position)) < 40)
        { 
            // The dropped icon takes the slot and is locked, while the previously equipped copy
            // moves under the weapons panel and becomes draggable.
            bagWeapon.transform.position = CurrentWeaponImage.transform.position;
            bagWeapon.transform.SetParent(CurrentWeaponImage);
            bagWeapon.IsActive = false;
            ActiveBagHandle.IsActive = true;
            ActiveBagHandle.transform.SetParent(WeaponsImage.transform);

            // Keeps bagGoList in step with the swap so that CloseBag still destroys both
            // instances.
            bagGoList.Remove(bagWeapon.gameObject);
            bagGoList.Add(ActiveBagHandle.gameObject);

            // Adds the old weapon before removing the new one. With [Ant] in the bag and Knife
            // equipped: Add Knife gives [Ant, Knife], the current weapon becomes Ant, and Remove
            // Ant leaves [Knife]. Remove drops only the first match.
            MonoSingleton<TheGameManager>.Instance.BagWeaponList.Add(ActiveBagHandle.BagWeaponType);
            MonoSingleton<TheGameManager>.Instance.CurrentWeapon = bagWeapon.BagWeaponType;
            MonoSingleton<TheGameManager>.Instance.BagWeaponList.Remove(bagWeapon.BagWeaponType);

            // Reassigned only after the old handle has been moved and recorded above.
            ActiveBagHandle = bagWeapon;

            // Runs after CurrentWeapon has changed to the dropped weapon's type.
            MonoSingleton<UnitManager>.Instance.ReInitPlayer();

            switch (MonoSingleton<TheGameManager>.Instance.CurrentWeapon)
            {
                case BagWeaponType.Knife:
                    PlayerImage.sprite = Resources.Load<Sprite>("KnifePlayerUI");
                    break;
                case BagWeaponType.Ant:
                    PlayerImage.sprite = Resources.Load<Sprite>("AntPlayerUI");
                    break;
            }
            
            MonoSingleton<TheGameManager>.Instance.UpdateUI();
        }
        else
        { 
            // A missed drop returns the icon to the anchored position it had at pointer down.
            bagWeapon.ReSet();
        }
    }
}
