using UnityEngine;

/// <summary>
/// Sits with the trigger on a waypoint's green object, so only the current waypoint counts.
/// </summary>
public class WayPointTrigerListener : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player")
        {
            return;
        }

        if (LevelsCtrl.Instance)
        {
            LevelsCtrl.Instance.CurrentLevelWaypointChecked();
        }
        else
        {
            Debug.LogError("WayPointTrigerListener OnTriggerEnter : LevelsCtrl.Instance == null");
        }
    }
}
