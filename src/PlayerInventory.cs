/*
 * Tracks which keycards and items the player holds, shows their UI icons, and switches the visible
 * tool. Start turns on one control-scheme object, chosen by the "ControlType" preference. Pickups
 * set a flag and reveal an icon. EquipItem reads those flags, so an item can be equipped only
 * after it has been picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInventory : MonoBehaviour
{
    //what items are on the player
    public bool hasLabKeycard;
    public bool hasSecurityKeycard;
    public bool hasAdminKeycard;
    public bool hasFlashlight;
    public bool hasPistol;
    public bool hasMask;

    /// <summary>
    /// Slots 0-2 are keycard icons and slots 3-5 are item icons, so this array needs six entries.
    /// </summary>
    public GameObject[] UIobjs;
    public GameObject[] toolObjs;
    public GameObject[] controlTypes;

    private void Start()
    {
        // GetInt returns 0 when the key is missing, so a fresh install gets controlTypes[0].
        // Values other than 0 or 1 activate no control object.
        switch (PlayerPrefs.GetInt("ControlType"))
        {
            case 0:
                controlTypes[0].SetActive(true);
                break;
            case 1:
                controlTypes[1].SetActive(true);
                break;
        }

        
    }

    //for picking up keycards
    public void PickupKeyCard(int idCard)
    {
        // Card ids 0-2 map straight to UIobjs 0-2. Other ids are ignored.
        switch (idCard)
        {
            case 0:
                hasLabKeycard = true;
                UIobjs[0].SetActive(true);
                break;
            case 1:
                hasSecurityKeycard = true;
                UIobjs[1].SetActive(true);
                break;
            case 2:
                hasAdminKeycard = true;
                UIobjs[2].SetActive(true);
                break;
        }
    }

    //for picking up items
    public void PickupItem(int idItem)
    {
        // Item ids 0-2 are offset by three into UIobjs. For example, PickupItem(1) sets hasPistol
        // and shows UIobjs[4].
        switch (idItem)
        {
            case 0:
                hasFlashlight = true;
                UIobjs[3].SetActive(true);
                break;
            case 1:
                hasPistol = true;
                UIobjs[4].SetActive(true);
                break;
            case 2:
                hasMask = true;
                UIobjs[5].SetActive(true);
                break;
        }
    }

    //for equipping guns and stuff
    public void EquipItem(int id)
    {
        // Each case shows one tool and hides the other two, so at most one of the three is active.
        // If the item isn't owned, the current tool stays as it is.
        switch (id)
        {
            case 0:
                if (hasFlashlight == true)
                {
                    toolObjs[0].SetActive(true);
                    toolObjs[1].SetActive(false);
                    toolObjs[2].SetActive(false);
                }
                break;
            case 1:
                if(hasPistol == true)
                {
                    toolObjs[0].SetActive(false);
                    toolObjs[1].SetActive(true);
                    toolObjs[2].SetActive(false);
                }
                break;
            case 2:
                if (hasMask == true)
                {
                    toolObjs[0].SetActive(false);
                    toolObjs[1].SetActive(false);
                    toolObjs[2].SetActive(true);
                }
                break;
        }
    }
}
