/*
 * Plays random background sounds on two independent timers. The attached source plays an ambience
 * clip after 50-69 seconds of silence. The sound3d source is moved near the player and plays a
 * clip every 15-34 seconds.
 */
using UnityEngine;

public class RSS : MonoBehaviour {

    private AudioSource _as;

    private float timer;
    private float timer3d;

    public Transform sound3d;
    public AudioClip[] ambienceSounds;
    public AudioClip[] sounds3d;
    public AudioClip SCP096;

    public Transform player;

    public bool scp096f = false;

    void Start () {
        _as = GetComponent<AudioSource>();
        timer = Random.Range(50, 70);
        timer3d = Random.Range(15, 35);
    }

    // Update is called once per frame
    void Update() {
        if (!_as.isPlaying)
        {
            // With scp096f set, the countdown is skipped and a clip plays as soon as the source
            // goes quiet.
            if (timer > 0 && !scp096f)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                PlaySound();
            }
        }

        // timer3d counts down only while the 3D source is silent. Once it expires, Play3dSound
        // runs every frame, but it acts only when the source is idle.
        if (timer3d > 0 && !sound3d.GetComponent<AudioSource>().isPlaying)
        {
            timer3d -= Time.deltaTime;
        }
        else
        {
            Play3dSound();
        }
    }

    void PlaySound()
    {
        _as.clip = ambienceSounds[Random.Range(0, ambienceSounds.Length)];
        _as.Play();
        timer = Random.Range(50, 70);
    }

    void Play3dSound()
    {
        if (!sound3d.GetComponent<AudioSource>().isPlaying)
        {
            // Each horizontal axis is offset by -29 to 30 units, and height is fixed at 0. For
            // example, a player at (10, 2, 5) with picks 12 and -4 gives (-2, 0, 9).
            sound3d.position = new Vector3(player.position.x - Random.Range(-30, 30), 0, player.position.z - Random.Range(-30, 30));
            sound3d.GetComponent<AudioSource>().clip = sounds3d[Random.Range(0, sounds3d.Length)];
            sound3d.GetComponent<AudioSource>().Play();
            timer3d = Random.Range(15, 35);
        }
    }
}
