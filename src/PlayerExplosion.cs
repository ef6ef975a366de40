/*
 * Spawns the explosion prefab at a position with no rotation; nothing happens when no prefab is
 * assigned.
 */
using UnityEngine;

public class PlayerExplosion : MonoBehaviour {


	public static PlayerExplosion Instance;

	public Transform ExplosionPrefab;
	

	public void Spawn(Vector3 pos)
	{
		if(ExplosionPrefab)
		{

			
			Instantiate (ExplosionPrefab, pos, Quaternion.identity);
			
		
		}


	}
	
	void Awake()
	{
		Instance = this;
	}

}
