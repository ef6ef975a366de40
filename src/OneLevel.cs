/*
 * One level's lock state, time limit in seconds and earned stars.
 */
using UnityEngine;

[System.Serializable]
public class OneLevel {


	public bool IsLocked;
	public int SecondsForPass;
	
	public int FinishedStars;
	 
}
