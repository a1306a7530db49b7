/*
 * Breaks a door the first time something enters this trigger. The intact door is swapped for the
 * broken one, the dust and sound play, and this object is removed two seconds later.
 */
using UnityEngine;

public class DestroyThing : MonoBehaviour
{
    public GameObject particles;

    public GameObject brokenDoor;
    public GameObject activeDoor;

    void Start()
    {
        // Stopping the effect at start keeps it waiting for the break.
        particles.GetComponent<ParticleSystem>().Stop();
        particles.GetComponent<AudioSource>().Stop();
    }


    /// <summary>
    /// This takes no collider, so whatever enters fires it, not just the player.
    /// </summary>
    void OnTriggerEnter()
    {      
        BreakDoor();
    }

    void BreakDoor()
    {
        activeDoor.SetActive(false);
        brokenDoor.SetActive(true);
        particles.GetComponent<ParticleSystem>().Play();
        particles.GetComponent<AudioSource>().Play();
        Destroy(gameObject, 2);
    }


}
