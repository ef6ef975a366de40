/*
 * Switches levels by activating one object from LevelSceneObjs, spawning the player at its start
 * point, starting its timer and showing the gameplay window. FinishZoneChecked scores stars,
 * unlocks the next level and saves the result through GameData. It then shows the level-win or
 * game-win window. Consecutive restarts are counted, and every third one shows the loading window
 * and an interstitial ad.
 */
using UnityEngine;
using System.Collections.Generic;


public class LevelsCtrl : MonoBehaviour {



	public bool IS_DEBUG = true;
	
	public static LevelsCtrl Instance;


	public List<GameObject> LevelSceneObjs;



	/// <summary>
	/// Counts restarts in a row; any load that is not a restart resets it to 0.
	/// </summary>
	int reststartCount;
	int maxRestarts = 3;

	/// <summary>
	/// Stays -1 until a level has been loaded.
	/// </summary>
	int currentLevelNum = -1;

	CurrentLevel currentLevelPlay;

	int calculatedStars;


	void OnRestartCounted()
	{
		if(IS_DEBUG)
		{
			Debug.Log("LevelsCtrl OnRestartCounted reststartCount=" + reststartCount + " ,maxRestarts=" + maxRestarts);
		}


		
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowLoadingWnd();
		}

		if(AdMob_Manager.Instance)
		{
			AdMob_Manager.Instance.ShowInterstitial();
		}


		ResetRestarts();
		
	}
	
	void Restarted()
	{
		
		reststartCount++;
		// Restarts 1 and 2 do nothing extra; the third reaches 3, shows loading plus the ad, and
		// resets the count to 0.
		if(reststartCount >= maxRestarts)
		{
			
			OnRestartCounted();
			
		}

		
	}
	
	
	void ResetRestarts()
	{
		
		reststartCount = 0;
		
	}

	void LoadLevel(int num, bool isRestarted)
	{

		if( GoogleAnalytics.Instance)
		{
			GoogleAnalytics.Instance.LogEvent("Load level ",num.ToString(),string.Empty,0);
		}


		if(ScModTutorial.Instance)
		{
			// The tutorial runs only on level 0 and is stopped on every other level.
			if( num == 0 ) 
			{
				if(ScModTutorial.Instance)
				{
					ScModTutorial.Instance.StartTutorial();
				}
			}else
			{
				ScModTutorial.Instance.StopTutorial();
			}
		}



		// Counting happens before the range check, so a restart whose load fails is still counted.
		if(isRestarted)
		{
			Restarted();
		}else
		{
			
			ResetRestarts();
			
		}

		if(AdMob_Manager.Instance)
		{
			AdMob_Manager.Instance.ShowBanner();
		}


		if(IS_DEBUG)
		Debug.Log("Prepare load lvl = " + num);


		if(AnaliticsGame.Instance)
		{
			AnaliticsGame.Instance.Log("LevelsCtrl LoadLevel = " + num);
		}


		// Only the upper bound is checked. With 5 level objects, num 5 logs and returns before
		// anything is cleaned, leaving the previous level active.
		if(num > LevelSceneObjs.Count-1)
		{
			Debug.LogError("Cant load level =" + num);

			return;
		}


		// Cleaning deactivates every level, so it has to run before the new level is activated.
		OldLevelDataClean();

		if( LevelSceneObjs[num] != null)
		{
			LevelSceneObjs[num].SetActive(true);
			
			if(IS_DEBUG)
			Debug.Log("LevelSceneObjs [num].SetActive (true);" + num.ToString());


		}else
		{
			Debug.LogError("LevelsCtrl LoadLevel = " + num + " In lvlList element is null !");
			return;
		}
		
		currentLevelPlay = LevelSceneObjs[num].GetComponent<CurrentLevel>();
		
		currentLevelNum = num;
		
		if(currentLevelPlay != null)
		{
			currentLevelPlay.Init();
		}else
		{
			Debug.LogError("LevelsCtrl LoadLevel : currentLevelPlay == null");
		}
		
		
		PlayerSetPosition();



		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowGamePlayWnd();
		}


		//TIMER START;

		if(GameData.Instance)
		{
			// The time limit comes from the level's SecondsForPass; an out-of-range number gives
			// 0, which ends the timer immediately.
			OneLevel levelCur = GameData.Instance.GetLevelSetup(currentLevelNum);


			if(LevelTimerCtrl.Instance)
			{
				LevelTimerCtrl.Instance.TimerStart(levelCur.SecondsForPass);
			}else
			{
				Debug.LogError("LevelTimerCtrl.Instance == null");
			}



		}else
		{
			Debug.LogError("GameData.Instance == null");
		}


	}


	public void RestartLevel()
	{

		if( GoogleAnalytics.Instance)
		{
			GoogleAnalytics.Instance.LogEvent("Restart level ",currentLevelNum.ToString(),string.Empty,0);
		}

		LoadLevel(currentLevelNum, true);
	}



	public void StopAll()
	{

		OldLevelDataClean();
	}




	void PlayerSetPosition()
	{
		Transform startPos = currentLevelPlay.GetPlayerStartPos();

		if(PlayerSpawner.Instance)
		{
			PlayerSpawner.Instance.Spawn(startPos);
		}

	}


	public void LoadNextLevel()
	{
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowLoadingWnd();
		}
		if(AdMob_Manager.Instance)
		{
			AdMob_Manager.Instance.ShowInterstitial();
		}
		// Past the last level this hits the range check in LoadLevel and logs an error after the
		// loading window and ad are shown.
		LoadLevel(currentLevelNum + 1,false);
		
		
	}

	public int GetStarsCurrentLevel()
	{

		return calculatedStars;
	}


	public int GetCurrentLevelNum()
	{
		return currentLevelNum;
	}


	void LevelFinished()
	{
		// Stars are computed first, while the timer flag and waypoint state still describe the
		// finished run.
		calculatedStars = CalculateStars();

		if( GoogleAnalytics.Instance)
		{
			GoogleAnalytics.Instance.LogEvent("LevelFinished ",currentLevelNum.ToString(),string.Empty,0);
		}

		
		int levelsCount = 0;
		if(GameData.Instance)
		{
			// For the last level this asks to unlock index Count, which GameData rejects with an
			// error.
			GameData.Instance.UnlockLevel(currentLevelNum+1);
			GameData.Instance.SetStars(currentLevelNum,calculatedStars);

			levelsCount = GameData.Instance.GetLevelsCount();
			
			

		}
		

		// With 5 levels, finishing index 4 shows the game-win window. Without GameData,
		// levelsCount stays 0 and the level-win window is shown.
		if(currentLevelNum == levelsCount-1)
		{


			
			WndCtrl.Instance.ShowGameWinWnd();
			
		}else
		{
			WndCtrl.Instance.ShowLevelWinWnd();
		}



		if(SndCtrl.Instance)
		{
			SndCtrl.Instance.EngineStop();
		}




		
	}





	/// <summary>
	/// Both flags start false and stay false when their source is missing. An unexpired timer with
	/// all waypoints checked gives 3 stars, one failed condition gives 2, and both failed give 1.
	/// </summary>
	int CalculateStars()
	{

		int stars = -1;
		bool isTimeOk = false;
		bool isWaypoiintOk = false;

		Debug.Log("CalculateStars: current stars = " + stars);

		if(LevelTimerCtrl.Instance)
		{
			if(LevelTimerCtrl.Instance.IsTimerEnded())
			{
				isTimeOk = false;
				Debug.Log("CalculateStars : IsTimerEnded");
			}else
			{
				isTimeOk = true;
	
			}

		}



		if(currentLevelPlay)
		{
			if(currentLevelPlay.IsAllWaypointsChecked() == false)
			{
				isWaypoiintOk = false;
				Debug.Log("CalculateStars : IsAllWaypointOk == false");

			}else
			{
				isWaypoiintOk = true;
			}
	
		}




		if(isTimeOk && isWaypoiintOk)
		{
			Debug.Log("Calc stars; isTimeOk == true && IsAllWaypointOk == true return = 2");
			stars = 3;
			return stars;
		}


		if(!isTimeOk && !isWaypoiintOk)
		{
			Debug.Log("Calc stars: isTimeOk == false && IsAllWaypointOk == false return = 2");
			stars = 1;
			return stars;
			
		}

	    if(!isTimeOk || !isWaypoiintOk)
		{
			Debug.Log("Calc stars: isTimeOk == false || IsAllWaypointOk == false return = 2");
			stars = 2;
			return stars;
			
		}




		return stars;



	}




	/// <summary>
	/// Forwards a waypoint hit to the active level, which tracks whether all were checked.
	/// </summary>
	public void CurrentLevelWaypointChecked()
	{


		if(currentLevelPlay != null)
		{
			currentLevelPlay.WayPointFinished();
		}else
		{
			Debug.LogError("LevelsCtrl CurrentLevelWaypointChecked : currentLevelPlay == null");
		}


		
	}

	/// <summary>
	/// Called by FinishZoneTrigger once the player has stopped inside the zone.
	/// </summary>
	public void FinishZoneChecked()
	{
		if(IS_DEBUG)
		{
			Debug.Log("LevelsCtrl FinishZoneChecked " + currentLevelPlay.GetCurrentLevelName());
		}

		if(AnaliticsGame.Instance)
		{
			AnaliticsGame.Instance.Log("Level finished " + currentLevelPlay.GetCurrentLevelName() );
		}

		LevelFinished();

	}
	
	
	/// <summary>
	/// Deactivates every level object and destroys the spawned player and any wreck, so a new load
	/// starts clean.
	/// </summary>
	void OldLevelDataClean()
	{
		for(int i = 0; i < LevelSceneObjs.Count;i++)
		{
			
			if(LevelSceneObjs[i] != null)
			{
				LevelSceneObjs[i].SetActive(false);				
			}
		}

		if(PlayerSpawner.Instance)
		{
			PlayerSpawner.Instance.KillPlayer();

			PlayerSpawner.Instance.KillCrushed();
		}
		
	}
	
	public void Play(int levelnum)
	{
		LoadLevel(levelnum, false);
	}
	void Awake()
	{
		Instance = this;
	}
	void Start () 
	{
		
	}
	
	
}
