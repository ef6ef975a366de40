/*
 * Holds the chosen skin index globally; AirBusSkin reads it once at its Start.
 */
using UnityEngine;

public class CurrentSkinPlayer : MonoBehaviour {

    public static CurrentSkinPlayer Instance;

	int currentTextureNum = 0;
	public void SetCurrentSkinNum(int skinNum)
	{
		currentTextureNum = skinNum;
	}
	public int GetCurrentSkinNum()
	{
		return currentTextureNum;
	}

    void Awake()
    {
        Instance = this;
    }
}
