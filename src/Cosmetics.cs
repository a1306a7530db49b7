/*
 * At scene start, bloom and chromatic aberration are switched on or off from the AddCosmetics
 * preference, which the main menu toggle writes.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;

public class Cosmetics : MonoBehaviour
{
    public Bloom _bloom;
    public LensAberrations _la;

    int add;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so the effects stay off until the option is saved.
        add = PlayerPrefs.GetInt("AddCosmetics");

        if (add == 0)
        {
            _bloom.enabled = false;
            _la.chromaticAberration.enabled = false;
        }
        else
        {
            _bloom.enabled = true;
            _la.chromaticAberration.enabled = true;
        }
    }
}
