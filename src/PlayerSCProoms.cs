/*
 * While scp092 is set and the player is within 15 units of scp092obj, this sets someOneIsLookingAt
 * on that object's scp092 component according to where the player faces.
 */
using UnityEngine;

public class PlayerSCProoms : MonoBehaviour {

    public bool scp092;
    public Transform scp092obj;

    // Update is called once per frame
    void Update() {

        if (scp092)
        {
            float dist = Vector3.Distance(transform.position, scp092obj.transform.position);
            // Outside 15 units the flag is left at its last value.
            if (dist < 15)
            {
                Vector3 heading = gameObject.transform.position - scp092obj.transform.position;
                // heading points from the object to the player, so an angle near 0 means the
                // player faces the object.
                float angle = Vector3.Angle(heading, -transform.forward);
                if (angle >= -30 && angle <= 30)
                {
                    scp092obj.GetComponent<scp092>().someOneIsLookingAt = true;
                }
                else
                {
                    scp092obj.GetComponent<scp092>().someOneIsLookingAt = false;
                }
            }
        }
    }
}
