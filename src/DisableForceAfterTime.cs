using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Switches off each of ForceObjs Sec seconds after the start.
/// </summary>
public class DisableForceAfterTime : MonoBehaviour {

	public float Sec = 1f;
    public List<ConstantForce> ForceObjs;


	void Start () {
		StartCoroutine(Timer());
	}

IEnumerator Timer()
{
        yield return new WaitForSeconds(Sec);
        foreach (ConstantForce force in ForceObjs)
            force.enabled = false;
}
}
