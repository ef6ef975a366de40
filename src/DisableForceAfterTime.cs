using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Waits Sec seconds but does not touch ForceObjs.
/// </summary>
public class DisableForceAfterTime : MonoBehaviour {

	public float Sec = 1f;
    public List<ConstantForce> ForceObjs;


	void Start () {
	
	}

IEnumerator Timer()
{
        yield return new WaitForSeconds(Sec);
}
}
