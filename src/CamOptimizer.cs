/*
 * Turns a group of cameras on while the player is inside this trigger and off when the player
 * leaves, by activating or deactivating each camera's GameObject.
 */
using UnityEngine;

public class CamOptimizer : MonoBehaviour
{
    public Camera[] cams;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            foreach(Camera items in cams)
            {
                items.gameObject.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            foreach (Camera items in cams)
            {
                items.gameObject.SetActive(false);
            }
        }
    }
}
