using UnityEngine;

public class AnaliticsBtnClicks : MonoBehaviour {
				public static AnaliticsBtnClicks Instance;

				public bool IS_EnabledAnaliticts = true;
				public bool IS_DEBUG = true;

				/// <summary>
				/// Sends the click to GoogleAnalytics when IS_EnabledAnaliticts, and logs it when IS_DEBUG.
				/// </summary>
				public void ClickLog(string wndName, string btnName)
				{
					if(IS_EnabledAnaliticts && GoogleAnalytics.Instance)
						GoogleAnalytics.Instance.LogEvent(wndName, btnName, string.Empty, 0);
					if(IS_DEBUG)
						Debug.Log("AnaliticsBtnClicks ClickLog " + wndName + " " + btnName);
				}
	
    void Awake()
    {
        Instance = this;
    }
	/// <summary>
	/// Prints a notice when the debug flag is set.
	/// </summary>
	void Start () {
		if(IS_DEBUG)
			Debug.Log("AnaliticsBtnClicks DEBUG isenabled. If ypu want disable thisyou can switch of it in modules AnaliticsBtnClicks IS_DEBUG value");
	}
}
