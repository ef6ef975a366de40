using UnityEngine;

public class AnaliticsBtnClicks : MonoBehaviour {
				public static AnaliticsBtnClicks Instance;

				public bool IS_EnabledAnaliticts = true;
				public bool IS_DEBUG = true;

				/// <summary>
				/// Logging hook whose body is empty, so clicks are not recorded.
				/// </summary>
				public void ClickLog(string wndName, string btnName)
				{
				}
	
    void Awake()
    {
        Instance = this;
    }
	/// <summary>
	/// Prints a notice when the debug flag is set; nothing else reads IS_DEBUG here.
	/// </summary>
	void Start () {
		if(IS_DEBUG)
			Debug.Log("AnaliticsBtnClicks DEBUG isenabled. If ypu want disable thisyou can switch of it in modules AnaliticsBtnClicks IS_DEBUG value");
	}
}
