using UnityEngine;

/// <summary>
/// Public show and hide calls for objList, usable from UI events.
/// </summary>
public class ObjectivesList : MonoBehaviour
{
    public GameObject objList;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowObjs()
    {
        objList.SetActive(true);
    }
    public void HideObjs()
    {
        objList.SetActive(false);
    }
}
