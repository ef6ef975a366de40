/*
 * Deactivates its GameObject waitTime seconds after each enable; disabling stops the countdown, so
 * every activation starts a fresh one.
 */
using UnityEngine;
using System.Collections;

public class DisableMeAfterSec : MonoBehaviour {

public float waitTime = 4f;

	void Start () {
	
	}
void OnEnable()
{
	StartCoroutine(Timer());
}
	
	
	void Update () {
	
	}

IEnumerator Timer(){
	yield return new WaitForSeconds (waitTime);
	gameObject.SetActive (false);
}

void OnDisable(){
	this.StopAllCoroutines();
}

}
