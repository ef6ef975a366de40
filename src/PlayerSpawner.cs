/*
 * Creates the player and a crushed wreck from prefabs at a given transform's position and
 * rotation. Spawn destroys any earlier player first, so one player instance is tracked at a time.
 * KillPlayer and KillCrushed remove the tracked instance and clear the reference. LevelsCtrl calls
 * both whenever it changes levels.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour {


	public static PlayerSpawner Instance;

	public GameObject PlayerObj;

	public GameObject CrushedObj;

	GameObject PlayerSpawned;

	GameObject CrushedInstanced;




	public void SpawnCrashed(Transform pos)
	{
		if(CrushedObj == null)
		{

			return;
		}		

		// Replaces the tracked reference, so KillCrushed removes only the most recent wreck.
		CrushedInstanced =  Instantiate (CrushedObj, 	pos.position, 	pos.rotation);
	}

	public void KillCrushed()
	{
		if(CrushedInstanced)
		{
			CrushedInstanced.SetActive(false);
			Destroy(CrushedInstanced);
			CrushedInstanced = null;
		}
	}

	public void Spawn(Transform pos)
	{
		if(PlayerObj == null)
		{
		
			return;
		}

		if(PlayerSpawned)
		{
			KillPlayer();
		}


		PlayerSpawned =  Instantiate (PlayerObj, 	pos.position, 	pos.rotation);


	}

	public void KillPlayer()
	{
		if(PlayerSpawned)
		{
			// Destroy takes effect at the end of the frame, so deactivating first hides the object
			// immediately.
			PlayerSpawned.SetActive(false);
			Destroy(PlayerSpawned);
			PlayerSpawned = null;
		}
	}
		

	void Start () 
	{
		if(PlayerObj == null)
		{
			Debug.LogError("PlayerSpawner PlayerObj == null");
		}

	}

	void Awake()
	{
		Instance = this;
	}
}
