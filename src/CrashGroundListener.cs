/*
 * Crashes the plane when it hits an object tagged GroundCrash at a relative speed above 2;
 * contacts are drawn as rays in the Scene view.
 */
using UnityEngine;

public class CrashGroundListener : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag=="GroundCrash")
		{
			Debug.Log("GroundCrash Collided");
			foreach (ContactPoint contact in collision.contacts) {
				Debug.DrawRay(contact.point, contact.normal, Color.white);
			}
			if (collision.relativeVelocity.magnitude > 2)
            {
            if (AirBusCtrl.Instance)
                AirBusCtrl.Instance.Crush();
			}
		}
	}
}
