/*
 * While the player stands in this trigger, a contain button is shown. Pressing it hides the
 * assigned scp092 object, plays a sound and turns this component off.
 */
using UnityEngine;

public class ContainKill : MonoBehaviour
{
    [SerializeField]
    private AudioSource _as;

    [SerializeField]
    private GameObject scp092;

    [SerializeField]
    private GUISkin gs;

    bool inTrigger;

    string text;
   
    void Kill()
    {
        scp092.SetActive(false);
        _as.Play();
        // A disabled component gets no OnGUI calls, so the button disappears and Kill cannot run a
        // second time.
        this.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            inTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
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
            // This is an 800 by 80 button centred on screen. At 1920 by 1080 its top-left corner
            // is at (560, 500).
            if (GUI.Button(new Rect(Screen.width / 2 - (400), Screen.height / 2 - (40), 800, 80), "Contain SCP-106"))
            {
                Kill();
            }
        }
    }

}
