/*
 * Counts a level's time limit down once a second on a coroutine and writes the remaining seconds
 * to a label. At zero it sets the flag LevelsCtrl reads when scoring stars. TimerStart stops any
 * earlier countdown first, so a restart resets the time rather than running two timers.
 */
using UnityEngine;
using System.Collections;

public class LevelTimerCtrl : MonoBehaviour {


	public static LevelTimerCtrl Instance;



	public UILabel TimerLabelVal;

	bool isTimerEnd;

	int currentTime;


	public bool IsTimerEnded()
	{
		return isTimerEnd;
	}

	public void TimerStart(int sec)
	{

		if(TimerLabelVal)
		{
			TimerLabelVal.text = "---";
		}else
		{

			Debug.LogError("TimerLabelVal == null");
		}
		StopAllCoroutines();

		isTimerEnd = false;

		currentTime = sec;

		StartCoroutine(TimerRoutine());


	}


	IEnumerator TimerRoutine()
	{
		// With sec at 0 or below the loop is skipped and the timer is marked ended at once.
		while(currentTime > 0)
		{
			yield return new WaitForSeconds(1);

			currentTime--;

			RefreshUI();
		}

		OnTimerEnd();


	}

	void RefreshUI()
	{
		if(TimerLabelVal)
		{
			TimerLabelVal.text = currentTime.ToString();
		}else
		{
			
			Debug.LogError("TimerLabelVal == null");
		}


	}

	void OnTimerEnd()
	{
		Debug.Log("Level Timer end");
		isTimerEnd = true;


		StopAllCoroutines();
	}



	void Awake()
	{
		Instance = this;
	}
}
