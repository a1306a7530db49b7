using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CinematicEffects;

public class FinishTrigger : MonoBehaviour
{
    public Image fadeObj;
    bool finish;

    AsyncOperation async;

    Color fadeColor;

    void OnTriggerEnter(Collider other)
    {       
        if(other.tag == "Player")
        {
            finish = true;
            StartCoroutine(load());
           
        }
    }

    IEnumerator load()
    {
        yield return new WaitForSeconds(1);
            // The one-second delay lets the fade cover the screen before scene 2 loads.
            SceneManager.LoadScene(2);


    }

    void Update()
    {
        if (finish)
        {
            // fadeColor starts at (0,0,0,0), so the fade is to black. Alpha rises by 50 per
            // second, reaching 1 in about 0.02 s.
            fadeColor.a += Time.deltaTime * 50;
            fadeObj.color = fadeColor;
        }

    }
}
