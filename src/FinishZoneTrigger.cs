/*
 * Watches a trigger for the collider tagged "Player". Entering starts a coroutine that reads
 * AirBusCtrl.Instance's speed once a second, and leaving clears the flag and stops it. When a
 * reading is above 0 and below 4, the coroutine reports the finish to LevelsCtrl.Instance and
 * stops polling.
 */
using UnityEngine;
using System.Collections;

public class FinishZoneTrigger : MonoBehaviour {

	public bool ISDEBUG = true;
	bool isCheck = true;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			if(ISDEBUG)
			Debug.Log("Player ENTER in FinishZone");

			isCheck = true;
			StartCoroutine(RefreshStoppingPlane());
		}

	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			if(ISDEBUG)
			Debug.Log("Player EXIT  FinishZone");

			isCheck = false;
			StopAllCoroutines();
		}
	}

	IEnumerator RefreshStoppingPlane()
	{
		while(isCheck)
		{
			yield return new WaitForSeconds(1.0f);

			float playerSpeed = -1;

			if(AirBusCtrl.Instance)
			{
				playerSpeed = AirBusCtrl.Instance.GetSpeed();
			}

			// The -1 default remains when AirBusCtrl.Instance is missing and fails the test. A
			// speed of 3.5 finishes the level, while 0 or 4 keeps polling.
			if( playerSpeed > 0  && playerSpeed < 4 )
			{

				if(ISDEBUG)
				Debug.Log("Player stopped in finish zone");


				if(LevelsCtrl.Instance)
				{

					LevelsCtrl.Instance.FinishZoneChecked();

				}else
				{

					Debug.LogError("WayPointTrigerListener OnTriggerEnter : LevelsCtrl.Instance == null"); 


				}


				isCheck = false;
				StopAllCoroutines();
			}



			if(ISDEBUG)
			Debug.Log("FinishZoneTrigger RefreshStoppingPlane current speed = ");
		}
	}


	

}
