/*
 * Runs one level's waypoint sequence: Init shows every waypoint in red, then each WayPointFinished
 * hides the active one and marks the next green, pointing the radar at it and updating the
 * counter. After the last waypoint it shows the finish zone, points the radar there and sets the
 * all-checked flags read by IsAllWaypointsChecked and the tutorial.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrentLevel : MonoBehaviour {
		public List<GameObject> WayPointList;
		/// <summary>
		/// Index of the green waypoint; -1 before Init's first ShowNext, and equal to the list
		/// count once all are passed.
		/// </summary>
		public int currentWaypointActive = -1;
        public GameObject FinishZone;
        public Transform PlayerStartpos;
		bool isAllWaypointChecked = false;
		public bool ISDEBUG = true;

	public bool IsAllWaypointsChecked()
	{
		return isAllWaypointChecked;
	}
	public string GetCurrentLevelName()
	{
		// The level name is the GameObject's name.
		return this.transform.name;
	}
    public Transform GetPlayerStartPos()
    {
        return PlayerStartpos;
    }

    public void Init()
    {
		if(ISDEBUG)
        Debug.Log("CurrentLevel Init");

        currentWaypointActive = -1;
        isAllWaypointChecked = false;
        // Hides the finish zone on restart; this also targets the radar at it until ShowNext sets
        // the first waypoint.
        ShowFinishZone(false);
		if(ISDEBUG)
        Debug.Log("currentWaypointActive = " + currentWaypointActive.ToString());

        // A missing or empty list stops Init here, leaving the waypoints untouched.
        if (!CheckAllExists())
            return;

        UnHideAllWaypoints();
        SwitchAllToRed();
        ShowNext();

    }

    void RefreshGUI(string current, string all)
    {
        if (WaypointGUIrefresh.Instance)
            WaypointGUIrefresh.Instance.Set(current, all);
        else
            Debug.LogError("CurrentLevel RefreshGUI WaypointGUIrefresh.Instance==null");
    }

    void ShowFinishZone(bool isShow)
    {
        if (FinishZone == null)
        {
            Debug.LogError("CurrentLevel ShowFinisZone FinishZone == null");
            return;
        }
        FinishZone.SetActive(isShow);
        if (RadarCtrl.Instance)
            RadarCtrl.Instance.SetTarget(FinishZone.transform);
    }

    public void WayPointFinished()
    {
        ShowNext();
    }
    void ShowNext()
    {
        // Hides the finished waypoint before moving on; skipped on the first call from Init.
        if(currentWaypointActive != -1)
			WayPointList[currentWaypointActive].SetActive(false);

        currentWaypointActive++;

		// The counter shows how many are passed: with three waypoints Init shows 0/3, and the
		// third finish shows 3/3 and opens the finish zone.
		RefreshGUI(currentWaypointActive.ToString(), WayPointList.Count.ToString());

        if (currentWaypointActive >= WayPointList.Count)
        {
            Debug.Log("AllWaypointsFinished");
			ShowFinishZone(true);
			isAllWaypointChecked = true;

            if (ScModTutorial.Instance)
                ScModTutorial.Instance.isAllCheked = true;
            return;
        }

		WaypointSwitcher tmpSwt = WayPointList[currentWaypointActive].GetComponent<WaypointSwitcher>();
        if (tmpSwt)
            tmpSwt.ShowGreen();
		else
			Debug.LogError("ShowNext: swittcher component not finded");

        if (RadarCtrl.Instance)
            RadarCtrl.Instance.SetTarget(WayPointList[currentWaypointActive].transform);
        else Debug.LogError("CurrentLevel ShowNext RadarCtrl.Instance == null");
    }

	void UnHideAllWaypoints()
	{
		if(ISDEBUG)
		Debug.Log("Un Hide All Waypoints ");
		for (int i = 0; i < WayPointList.Count; i++)
		{
			if (WayPointList[i] != null)
			{
				WayPointList[i].SetActive(true);
			}
		}
	}
		void SwitchAllToRed()
		{

		if(ISDEBUG)
		Debug.Log("Switch All to red waypoints  ");

			// Null entries are skipped and those without a WaypointSwitcher are only logged.
			for (int i = 0; i < WayPointList.Count; i++)
			{
			if (WayPointList[i] != null)
				{
					WaypointSwitcher tmpSwitch = WayPointList[i].GetComponent<WaypointSwitcher>();
					if (tmpSwitch != null)
						{
							tmpSwitch.ShowRed();
						}
				else
				Debug.LogError("swittcher not find in "+ i.ToString() +"  waypoint");
                }
            }
        }

    bool CheckAllExists()
    {
        if (WayPointList.Count <= 0)
        {
            Debug.LogError("CurrentLevel CheckAllExists WayPointList.Count <= 0");
            return false;
        }
        for (int num = 0; num < WayPointList.Count; num++)
        {
            if (WayPointList[num] == null)
            {
                Debug.LogError("CurrentLevel CheckAllExists WayPointList[num] " + num + "-Is null");
                return false;
            }
        }
        return true;
    }


	void Start () {}
	void Update () {}
}
