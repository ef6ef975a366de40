using UnityEngine;

/// <summary>
/// Hides the mesh at start while the object stays active. A MeshRenderer is required on this
/// object.
/// </summary>
public class MeshRendererDisable : MonoBehaviour {



	void Start () 
	{
		transform.GetComponent<MeshRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
