/*
 * Plays tense music when the player is near either of two tracked objects, and exposes calls for
 * death, a vignette effect and scene loading. Each frame, Update measures the distance to scp092
 * and scp106. If either is under 10 units, the intenseas source goes to full volume and starts a
 * random clip from ambient if nothing is playing. Otherwise the volume fades out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CinematicEffects;

public class PlayerAffectionsController : MonoBehaviour {

    [SerializeField]
    GameObject scp092;
    [SerializeField]
    GameObject scp106;

    [SerializeField]
    private AudioClip[] ambient;
    public AudioSource intenseas;
    float dist;
    float dist2;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        dist = Vector3.Distance(transform.position, scp092.transform.position);
        dist2 = Vector3.Distance(transform.position, scp106.transform.position);

        // Either object alone is enough. Beyond 10 units the clip keeps playing while its volume
        // fades.
        if (dist2 < 10f || dist < 10f)
        {
            Debug.Log("HE IS NEAR!");
            intenseas.volume = 1f;

            if (!intenseas.isPlaying)
            {
                // The integer Random.Range excludes its maximum, so the index runs from 0 to
                // ambient.Length - 1. ambient needs at least one clip.
                intenseas.clip = ambient[Random.Range(0, ambient.Length)];
                intenseas.Play();
            }
        }
        else if (intenseas.volume > 0f)
        {
            // Losing one third per second takes full volume to silence in about three seconds.
            intenseas.volume -= Time.deltaTime / 3f;
        }
    }

    public LensAberrations la;
    public GameObject redCube;
    public GameObject oldCanvas;
    public GameObject newCanvas;

    /// <summary>
    /// Shows the red cube, stops first-person movement and input, and swaps the old canvas for the
    /// new one.
    /// </summary>
    public void Dead() {
        redCube.SetActive(true);
        gameObject.GetComponent<FirstPersonController>().enabled = false;
        oldCanvas.SetActive(false);
        newCanvas.SetActive(true);
    }

    public void PocketDimension() {
        la.vignette.intensity = 2;
    }

    public void FollowGhost() {

    }

    /// <summary>
    /// Only ids 0 and 1 load a scene, by build index. Any other id does nothing.
    /// </summary>
    public void LoadLevel(int id) {
        switch (id) {
            case 0:
                SceneManager.LoadScene(0);
                break;
            case 1:
                SceneManager.LoadScene(1);
                break;
            default:
                break;
        }
    }
}
