/*
 * Shows the plane's height times koeficend, rounded, in a label each frame, with a dash for
 * negative values.
 */
using UnityEngine;

public class AltRefresh : MonoBehaviour {

	public float koeficend = 100;
	public UILabel AltValue;

	void Refresh()
	{
		float valAlt = 100;
		if(AirBusCtrl.Instance)
		valAlt = AirBusCtrl.Instance.RigBodyAir.transform.position.y;
		// Example: height 1.234 with factor 100 shows 123.
		float retAlt = valAlt * koeficend;
		retAlt = Mathf.Round(retAlt);
		if(AltValue)
		{
			if(retAlt < 0)
				AltValue.text = "-";
			else
				AltValue.text = retAlt.ToString();
		}
	}
	void Start () {
		AltValue.text = "-";
	}
	void Update () {
		Refresh();
	}
}
