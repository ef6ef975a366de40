/*
 * Waypoint counter label. Set shows text such as "2 / 5", and Start shows "- / -".
 */
using UnityEngine;

public class WaypointGUIrefresh : MonoBehaviour {

    public static WaypointGUIrefresh Instance;
    public UILabel Value;
    public void Set(string current, string all)
    {
        if (Value)
        {
            Value.text = current + " / " + all;
        }
    }

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        Set("-", "-");
	}
}
