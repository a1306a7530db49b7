/*
 * Controls a gate the player opens or closes with an on-screen button, behind a keycard tier. When
 * the player enters the trigger, their PlayerInventory is checked once against idKeyCard. A match
 * clears needKeyCard for good, after which OnGUI offers Open or Close and OpenGate toggles opened
 * and plays the matching animation. An object tagged SCP-096 that enters a gate of tier 2 or lower
 * hides the door, and after that the player gets no prompt.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;

public class GateController : MonoBehaviour
{
    public bool needKeyCard;

    public int idKeyCard;

    bool inTrigger;

    Animation anim;
    AudioSource _as;

    string text;

    bool opened;

    public GUISkin gs;

    public AudioClip destroyDoor;

    bool destroyed;

    public GameObject  doorObj;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
        _as = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Gates of tier 3 and above are not affected. The door object is deactivated, not
        // destroyed.
        if(other.tag == "SCP-096" && idKeyCard <= 2)
        {
            doorObj.SetActive(false);
            _as.clip = destroyDoor;
            if (!_as.isPlaying)
            {
                _as.Play();
            }
            destroyed = true;
        }

        

        if(other.tag == "Player" && !destroyed)
        {
            inTrigger = true;
            // The card check runs only on entry. A card picked up inside the trigger counts only
            // after the player leaves and re-enters.
            if (needKeyCard)
            {
                // Higher cards open lower tiers: tier 0 takes any card, tier 1 takes security or
                // admin, tier 2 takes admin only. Tier 3 has no case, so needKeyCard stays set.
                switch (idKeyCard)
                {
                    case 0:
                        if (other.GetComponent<PlayerInventory>().hasLabKeycard || other.GetComponent<PlayerInventory>().hasSecurityKeycard || other.GetComponent<PlayerInventory>().hasAdminKeycard)
                        {
                            // Clearing this is permanent for this gate, so later visits need no
                            // card.
                            needKeyCard = false;
                        }
                        break;

                    case 1:
                        if (other.GetComponent<PlayerInventory>().hasSecurityKeycard || other.GetComponent<PlayerInventory>().hasAdminKeycard)
                        {
                            needKeyCard = false;
                        }
                        break;

                    case 2:
                        if (other.GetComponent<PlayerInventory>().hasAdminKeycard)
                        {
                            needKeyCard = false;
                        }
                        break;
                        

                }

                
            }
        }
           
    }

    void OnTriggerExit(Collider other)
    {
        if (inTrigger && other.tag == "Player")
        {
            inTrigger = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        GUI.skin = gs;

        if (inTrigger)
        {
            if (!needKeyCard)
            {
                // No button is shown while an animation runs, so the gate cannot be reversed
                // mid-move.
                if (!anim.isPlaying)
                {
                    if (opened)
                    {
                        text = "Close Gate";
                    }
                    else
                    {
                        text = "Open Gate";
                    }

                    if (GUI.Button(new Rect(Screen.width / 2 - (200), Screen.height / 2 - (40), 400, 80), text))
                    {
                        OpenGate();
                    }

                }
            }
            else
            {
                // For ids outside 0 to 3, the text stays as the last value it held.
                if(idKeyCard == 0)
                {
                    text = "Need Lab Key Card (ID:0)";
                }

                if(idKeyCard == 1)
                {
                    text = "Need Security Key Card (ID:1)";
                }

                if(idKeyCard == 2)
                {
                    text = "Need Administrative Key Card (ID:2)";
                }

                if(idKeyCard == 3)
                {
                    text = "Gate can't be opened";
                }

                GUI.Label(new Rect(Screen.width / 2 - (200), Screen.height / 2 - (40), 400, 80), text);
            }

          
        }   
    }

    void OpenGate()
    {
        _as.Play();
        anim.Play();
        // Toggled first, so a closed gate (false) becomes true and plays the opening clip
        // GateDoor.
        opened = !opened;

        if (opened)
        {
            anim.Play("GateDoor");
        }
        else
        {
            anim.Play("CloseGate");
        }
    }
}
