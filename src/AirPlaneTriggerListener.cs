/*
 * Tells the plane controller whether it is inside a trigger tagged TerminalGround, setting ground
 * on enter and clearing it on exit.
 */
using UnityEngine;

public class AirPlaneTriggerListener : MonoBehaviour {

	void OnTriggerEnter(Collider other)
		{
		if(other.tag == "TerminalGround")
			{
			SetGround(true);
			}
		}
	void OnTriggerExit(Collider other)
		{
		if(other.tag == "TerminalGround")
			{
			SetGround(false);
			}
		}
	void SetGround(bool val)
	{
		if(AirBusCtrl.Instance)
			AirBusCtrl.Instance.SetOnGround(val);
	}
}
