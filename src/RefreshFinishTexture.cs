/*
 * Applies the assigned texture to this renderer's material at Start and on later re-enables.
 * OnEnable skips while rend is unset, and Start fills it from this object.
 */
using UnityEngine;

public class RefreshFinishTexture : MonoBehaviour {


 	public Texture2D texture;

	public Renderer rend;

	void Refresh()
	{
		if(!texture)
		{
			return;
		}

		rend.material.mainTexture = texture;
	}



	void Start () 
	{
		rend = GetComponent<Renderer>();
		Refresh();
	}


	void OnEnable()
	{
		if(!rend)
		{
			return;
		}
		Refresh();
	}

}
