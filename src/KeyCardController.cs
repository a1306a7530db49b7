/*
 * Keycard pickup. While the player is in the trigger, a button names the card. Pressing it plays a
 * sound, passes idCard to PlayerInventory.PickupKeyCard and destroys the card once the sound ends.
 * The labels use the same 0 to 2 numbering as the gate prompts.
 */
using UnityEngine;

public class KeyCardController : MonoBehaviour
{
    AudioSource _as;

    bool inTrigger;
    GameObject player;

    public int idCard;

    string text;

    public GUISkin gs;

    //0 - Lab access // 1 - secure access // 2 - administrative acces

    // Start is called before the first frame update
    void Start()
    {
        _as = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            inTrigger = true;
            // Stored so the pickup can reach this player's inventory.
            player = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (inTrigger && other.tag == "Player")
        {
            inTrigger = false;
        }
    }

    void OnGUI()
    {
        GUI.skin = gs;

        if(inTrigger)
        {
            // The sound starts on pickup, so the button stays hidden until the card is gone, which
            // stops a double pickup.
            if (!_as.isPlaying)
            {
                if (idCard == 0)
                {
                    text = "Pick up Keycard | Lab Key Card (ID:0)";
                }

                if (idCard == 1)
                {
                    text = "Pick up Keycard | Security Key Card (ID:1)";
                }

                if (idCard == 2)
                {
                    text = "Pick up Keycard | Administrative Key Card (ID:2)";
                }

                // Id 3 is labelled as corrupted but is still passed on if picked up.
                if(idCard == 3)
                {
                    text = "Corrupted keycard";
                }

                // Half the height of the item prompt: 400 by 40, centred on screen.
                if (GUI.Button(new Rect(Screen.width / 2 - (200), Screen.height / 2 - (20), 400, 40), text))
                {
                    PickUpKeycard();
                }
            }


        }
    }

    void PickUpKeycard()
    {
        _as.Play();
        player.GetComponent<PlayerInventory>().PickupKeyCard(idCard);
        Destroy(gameObject, _as.clip.length);
    }


}
