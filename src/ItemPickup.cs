/*
 * While the player is in the trigger, a pickup button is shown. Pressing it hands itemId to the
 * player's PlayerInventory, plays a sound and destroys this object once that sound finishes.
 */
using UnityEngine;

public class ItemPickup : MonoBehaviour
{
    AudioSource _as;

    bool inTrigger;

    GameObject player;

    public int itemId;

    string text;

    public GUISkin gs;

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
        if (other.tag == "Player")
        {
            inTrigger = true;
            // Cached on entry so that PickupItem can reach the inventory from OnGUI.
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

        if (inTrigger)
        {
            // After a pickup the sound is playing, which hides the button until the object is
            // destroyed and blocks a second pickup.
            if (!_as.isPlaying)
            {
                // The label number differs from itemId: itemId 0 shows ID:3, 1 shows ID:4 and 2
                // shows ID:5.
                if(itemId == 0)
                {
                    text = "Pick up HandLight (ID:3)";
                }

                if(itemId == 1)
                {
                    text = "Pick up Pistol (ID:4)";
                }

                if(itemId == 2)
                {
                    text = "Pick up Mask (ID:5)";
                }

                if(itemId == 3)
                {
                    text = "Corrupted item";
                }

                if(GUI.Button(new Rect(Screen.width / 2 - (200), Screen.height / 2 - (40), 400, 80), text))
                {
                    PickupItem();
                }
            }
        }
    }

    void PickupItem()
    {
        _as.Play();
     
        player.GetComponent<PlayerInventory>().PickupItem(itemId);
       // Delaying by the clip length lets the pickup sound finish. This needs a clip assigned to
       // the AudioSource.
       Destroy(gameObject, _as.clip.length);
    }
}
