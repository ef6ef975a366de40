/*
 * Holds the level list and persists it to PlayerPrefs. Start can first erase the saved
 * "PlayerData" key, then loads the list from its XML, or saves the inspector list when no key
 * exists. It also pushes the stored plane number to CurrentSkinPlayer. UnlockLevel and SetStars
 * change one entry and rewrite the whole list. Plane and control choices are kept as separate int
 * keys, and Awake sets the static Instance that other scripts read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoBehaviour {


	public static GameData Instance;



	/// <summary>
	/// When set, Start deletes the saved list, so RefreshPlayerData finds no key and saves the
	/// inspector values as the new data.
	/// </summary>
	public bool ClenDataSavedDataEveryStart;

	/// <summary>
	/// Inspector values, replaced wholesale by the deserialized list (count included) when saved
	/// data exists.
	/// </summary>
	public List<OneLevel> Levels;

	int lastUnlockedLevel;


	int currentPlain;



	public int GetLastUnlockedLevel()
	{
		int lastLevelNum = 0;

		int lastIndex = Levels.Count - 1;

		Debug.Log("GameData GetLastUnlockedLevel ... in count=" + lastIndex);

	    // Scans from the last index down to 1. Index 0 is never tested, so 0 comes back both for
	    // "only level 0 unlocked" and for "none of 1..Count-1 unlocked".
	    for(int i = lastIndex; i > 0; i-- )
		{	
			
			lastLevelNum = i;

			Debug.Log("GameData GetLastUnlockedLevel = " + lastLevelNum);

			if ( Levels[i].IsLocked == false )
			{
				Debug.Log("GameData GetLastUnlockedLevel = " + lastLevelNum);
				return lastLevelNum;
			}

		}


		return 0;
		
	
	}



	/// <summary>
	/// Updates the skin immediately and stores the choice so GetCurrentPlain restores it next run.
	/// </summary>
	public void SetCurrentPlain(int num)
	{
		currentPlain = num;
		RefreshCurrentSkinPlayer(num);

		PlayerPrefs.SetInt("CurrentPlain",num);
	}

	/// <summary>
	/// Besides returning the stored plane (0 when no key exists), this always pushes that number to
	/// CurrentSkinPlayer, which is why Start calls it.
	/// </summary>
	public int GetCurrentPlain()
	{

		int defPlain = 0;

		if( PlayerPrefs.HasKey("CurrentPlain") )
		{
			defPlain = PlayerPrefs.GetInt("CurrentPlain");

			RefreshCurrentSkinPlayer(defPlain);
			return defPlain;
		}


		RefreshCurrentSkinPlayer(defPlain);
		return defPlain;
	}


	void RefreshCurrentSkinPlayer(int num)
	{
		if( CurrentSkinPlayer.Instance )
		{
			CurrentSkinPlayer.Instance.SetCurrentSkinNum(num);
		} 

	}



	public int GetControls()
	{

		int controls = 0;

		if( PlayerPrefs.HasKey("Controls"))
		{
			
			controls = PlayerPrefs.GetInt("Controls",controls);
			return controls;
		}


		return 0;

	}


	public void SetControls(int num)
	{
		PlayerPrefs.SetInt("Controls",num);
	}



	public int GetLevelsCount()
	{
		return Levels.Count;
	}

	public OneLevel GetLevelSetup(int levelNum)
	{
		// Returns a new object whose fields are copied, so changes by the caller don't reach
		// Levels. An out-of-range number yields the defaults: unlocked, 0 stars and 0 seconds.
		OneLevel getLevel = new OneLevel();

		if(levelNum < Levels.Count)
		{
		

			getLevel.IsLocked = Levels[levelNum].IsLocked;
			getLevel.FinishedStars= Levels[levelNum].FinishedStars;
			getLevel.SecondsForPass = Levels[levelNum].SecondsForPass;



		}else
		{
			Debug.LogError("Cant GetLevelSetup num=" + levelNum + " > Levels.Count count is=" + Levels.Count.ToString());
		}


		return getLevel;



	}


	public void UnlockLevel(int levelNum)
	{
		// After the last level, LevelsCtrl passes Count here, which takes the error branch and
		// saves nothing.
		if(levelNum < Levels.Count)
		{
		
			Levels[levelNum].IsLocked = false;

			SavePlayerData();

		}else
		{
			Debug.LogError("Cant unlock level num=" + levelNum + " > Levels.Count count is=" + Levels.Count.ToString());
		}
	
	}


	public void SetStars(int levelNum, int stars)
	{
		if(levelNum < Levels.Count)
		{

			Levels[levelNum].FinishedStars = stars;

			SavePlayerData();

		}else
		{
			Debug.LogError("Cant unlock level num=" + levelNum + " > Levels.Count count is=" + Levels.Count.ToString());
		}

	}




	void EraseLevelData()
	{

		if( PlayerPrefs.HasKey("PlayerData"))
		{
			PlayerPrefs.DeleteKey("PlayerData");
		}
	}

	void SavePlayerData()
	{
		
		Debug.Log("Player Data Saving...");
		
		// The entire list is serialized on every change, not just the edited entry.
		string newData = XMLSaveRead.SerializeObject<List<OneLevel>>(Levels);
		Debug.Log(newData);

		PlayerPrefs.SetString("PlayerData",newData);

	}


	void RefreshPlayerData()
	{
		if( PlayerPrefs.HasKey("PlayerData"))
		{
			
			string myData =  PlayerPrefs.GetString("PlayerData");
			Levels = XMLSaveRead.DeserealizeObject<List<OneLevel>>(myData) as List<OneLevel>;
		}
		else
		{
			Debug.Log("No player data saved");
			SavePlayerData();
		}

	}



	void Awake()
	{
		Instance = this;
	}
	/// <summary>
	/// Erasing must come before RefreshPlayerData so the missing key makes it save the inspector
	/// defaults.
	/// </summary>
	void Start () 
	{

	
		if(ClenDataSavedDataEveryStart)
		{
			Debug.LogError("SAVED DATA DELETED disable it in build");
			EraseLevelData();
		}


		RefreshPlayerData();
		GetCurrentPlain();

	}

}
