/*
 * Models a power lever with two states. Start forces the powered state: dim grey emission on the
 * light and floor materials, lights on, grey ambient, white screens, coloured gate skins, gate
 * controllers enabled, the particle effect playing and scp122 hidden. While the player is in the
 * trigger, OnGUI shows a toggle button. DoAction then switches every one of those settings to the
 * other state, plays the lever animation and sound, and flips status.
 */
using UnityEngine;

public class ElectricityLever : MonoBehaviour
{
    AudioSource _as;

    bool inTrigger;
    /// <summary>
    /// True means power is on. It picks the button text and the branch DoAction takes.
    /// </summary>
    bool status = true;

    string text;

    Color col;

    public Light[] allLights;
    public Material lightMaterial;
    public Material floorMat;
    public Material[] screenMat;

    public AudioClip[] audioEffects;

    Animation anim;

    public GUISkin gs;

    public Material[] gateSkins;

    public GameObject[] gates;

    public GameObject scp122;

    [SerializeField]
    GameObject particle;

    public GameObject textS;

    void Start()
    {
        // A Vector4 converts to a Color with alpha 0, giving a grey of 0.16 per channel.
        col = new Vector4(0.16f, 0.16f, 0.16f);

        _as = GetComponent<AudioSource>();

        anim = GetComponent<Animation>();

        // These are shared Material assets, so the change shows on every renderer that uses them.
        lightMaterial.SetColor("_EmissionColor", col);

        floorMat.SetColor("_EmissionColor", col);

        foreach(Light items in allLights)
        {
            items.enabled = true;
        }

        RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.4f);

        foreach (Material items in screenMat)
        {
            items.SetColor("_TintColor", Color.white);
        }

        // Needs at least four gate skins. Each one gets a fixed colour while power is on.
        gateSkins[0].SetColor("_EmissionColor", Color.white);
        gateSkins[1].SetColor("_EmissionColor", Color.yellow);
        gateSkins[2].SetColor("_EmissionColor", Color.blue);
        gateSkins[3].SetColor("_EmissionColor", Color.red);

        foreach(GameObject items in gates)
        {
            items.GetComponent<GateController>().enabled = true;
        }

        particle.GetComponent<ParticleSystem>().Play();

        scp122.SetActive(false);
    }
    
    void Update()
    {
        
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
            // The button stays hidden while the lever sound plays, so the lever cannot be toggled
            // again in the middle of a switch.
            if (!_as.isPlaying)
            {
                if (status)
                {
                    text = "Turn off the electricity | CAUTION! | NOT RECOMMENDED TO TURN IT OFF!";
                }
                else
                {
                    text = "Turn on the electricity | RECOMMENDED STATE - ON";
                }


                if (GUI.Button(new Rect(Screen.width / 2 - (400), Screen.height / 2 - (40), 800, 80), text))
                {
                    DoAction();
                }
            }
        }
    }

    void DoAction()
    {
        if (status)
        {
            // Power-off branch: the scene goes dark, scp122 appears and the gates stop responding.
            textS.SetActive(false);
            particle.SetActive(false);
            RenderSettings.ambientLight = Color.black;
            anim.Play("LeverDown");
            _as.clip = audioEffects[0];
            lightMaterial.SetColor("_EmissionColor", Color.black);
            floorMat.SetColor("_EmissionColor", Color.black);
            scp122.SetActive(true);
            foreach (Material items in screenMat)
            {
                items.SetColor("_TintColor", Color.black);
            }

            foreach(Material items in gateSkins)
            {
                items.SetColor("_EmissionColor", Color.black);
            }

            foreach (Light items in allLights)
            {
                items.enabled = false;
            }

            foreach(GameObject items in gates)
            {
                // A disabled GateController gets no OnGUI calls, so gates show no prompt while
                // power is off.
                items.GetComponent<GateController>().enabled = false;
            }
        }
        else
        {
            textS.SetActive(true);
            particle.SetActive(true);
            // Rebuilds the same grey used in Start so that both powered states match.
            col = new Vector4(0.16f, 0.16f, 0.16f);
            RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.4f);

            foreach (Material items in screenMat)
            {
                items.SetColor("_TintColor", Color.white);
            }

            anim.Play("LeverUp");

            _as.clip = audioEffects[1];

            lightMaterial.SetColor("_EmissionColor", col);
            floorMat.SetColor("_EmissionColor", col);

            foreach (Light items in allLights)
            {
                items.enabled = true;
            }

            scp122.SetActive(false);

            gateSkins[0].SetColor("_EmissionColor", Color.white);
            gateSkins[1].SetColor("_EmissionColor", Color.yellow);
            gateSkins[2].SetColor("_EmissionColor", Color.blue);
            gateSkins[3].SetColor("_EmissionColor", Color.red);

            foreach (GameObject items in gates)
            {
                items.GetComponent<GateController>().enabled = true;
            }
        }

        // Flipped after the branch, so the next press takes the other branch.
        status = !status;

        // Plays the clip chosen in the branch: audioEffects[0] when switching off and
        // audioEffects[1] when switching on.
        _as.Play();
    }

}
