/*
 * Applies the selected skin texture to MaterialToChange once at Start, using index 0 when
 * CurrentSkinPlayer is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirBusSkin : MonoBehaviour {

	public Material MaterialToChange;
	public List<Texture> texures;
	void SetupTextureToPlayer()
	{
		int tmpTextureNum = 0;
		if (CurrentSkinPlayer.Instance)
			tmpTextureNum = CurrentSkinPlayer.Instance.GetCurrentSkinNum();

		// An out-of-range index leaves the texture as it was.
		if( tmpTextureNum < texures.Count)
		MaterialToChange.SetTexture("_MainTex" , texures[tmpTextureNum]);
	}
	void Start()
	{
		SetupTextureToPlayer();
	}
	void Update () {
	
	}
}
