using UnityEngine;

/// <summary>
/// Turns off the objects it is given, e.g. the room's open panels when the mini-games menu opens.
/// </summary>
public class ActiveOff : MonoBehaviour
{
    public GameObject[] offObjects;

    public void OffAll()
    {
        foreach (GameObject obj in offObjects)
        {
            obj.SetActive(false);
        }
    }
}
