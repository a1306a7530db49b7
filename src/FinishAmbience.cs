/*
 * Plays a random ambience clip, waits 5 to 9 whole seconds after it ends, then picks another.
 * Meanwhile this object slides right at one unit per second in its own space.
 */
using UnityEngine;

public class FinishAmbience : MonoBehaviour
{

    public AudioClip[] ambienceSounds;
   

    private float timer;

    public AudioSource _as;

    // Start is called before the first frame update
    private void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0 && !_as.isPlaying)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            ChangeAmbience();
        }
        transform.Translate(Vector3.right * Time.deltaTime);
    }

    void ChangeAmbience()
    {
        if (!_as.isPlaying)
        {
            _as.clip = ambienceSounds[Random.Range(0, ambienceSounds.Length)];
            _as.Play();
        }
        // Integer Random.Range excludes 10. While a clip plays, this reset runs every frame, so
        // the countdown only starts once the clip ends.
        timer = Random.Range(5, 10);
        
    }
}
