using UnityEngine;

/// <summary>
/// PlayerSCProoms sets someOneIsLookingAt while the player looks at this object from within 15
/// units.
/// </summary>
public class scp092 : MonoBehaviour
{
    public bool someOneIsLookingAt;
}
