/*
 * Logs a message whenever this object registers a collision.
 */
using UnityEngine;

public class OnGroundCollListen : MonoBehaviour {



	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("OnGround");
		
	}
}
