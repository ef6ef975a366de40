using UnityEngine;

/// <summary>
/// Shows a waypoint as green, the one to pass, or red.
/// </summary>
public class WaypointSwitcher : MonoBehaviour {

    public GameObject GreenObj;
    public GameObject RedObj;

    public void ShowGreen()
    {
        Switch(true);
    }

    public void ShowRed()
    {
        Switch(false);
    }

    void Switch(bool isGreen)
    {
        if (!GreenObj || !RedObj)
        {
            Debug.LogError("WaypointSwitcher Switch : GreenObj or RedObj == null");
            return;
        }

        GreenObj.SetActive(isGreen);
        RedObj.SetActive(!isGreen);
    }
}
