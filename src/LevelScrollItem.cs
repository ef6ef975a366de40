/*
 * Drives one entry in a level-select list. Setup shows the one-based level number, sets the lock
 * sprite and the click component's isLocked flag, and shows filled or empty stars for a count from
 * 0 to 3. The zero-based number is kept for GetLevelNum. Awake hides the selection highlight, and
 * SetEnableSelectSprite toggles it afterwards.
 */
using UnityEngine;


public class LevelScrollItem : MonoBehaviour {



	public UILabel LevelNum;

	public GameObject LockedSprite;



	public GameObject Star_1_on;
	public GameObject Star_2_on;
	public GameObject Star_3_on;

	public GameObject Star_1_off;
	public GameObject Star_2_off;
	public GameObject Star_3_off;

	
	public GameObject SelectedSprite;

	
	public OnClickLevelSelect ClickLevelSelectComponent;


	int curLevelNum;


	public void SetEnableSelectSprite(bool val)
	{
		if(SelectedSprite)
		{
			SelectedSprite.SetActive(val);
		}else
		{
			Debug.LogError("LevelScrolItem SetEnableSelectSprite == null");
		}


	}



	public void Setup(int levelNum, bool isLocked, int stars)
	{
		SetLevelNum(levelNum);
		SetLevelLock(isLocked);
		SetStars(stars);
		
	}
	void SetLevelLock(bool isLocked)
	{

		// The click flag is set before the sprite check, so it still updates when LockedSprite is
		// unassigned.
		if(ClickLevelSelectComponent)
		{
			ClickLevelSelectComponent.isLocked = isLocked;
		}
		
		if(LockedSprite == null)
		{
			
			Debug.LogError("LevelScrolItem SetLevelLock : LockedSprite == null");
			return;
		}
		
		LockedSprite.SetActive(isLocked);
		
	}


	void SetLevelNum(int level)
	{
		
		if(LevelNum == null)
		{
			
			Debug.LogError("LevelScrolItem SetLevelNum : LevelNum label = null");
		}
		
		// Stored zero-based but shown one-based: level 0 reads "1".
		int showLevel = level + 1;
		LevelNum.text = showLevel.ToString();

		curLevelNum = level;
		
	}

	public int GetLevelNum()
	{
		return curLevelNum;
	}



	void SetStars(int count)
	{		
		
		// Counts outside 0..3 match no branch and leave the stars as they were.
		if(count == 0)
		{
			SetupStars(false,false,false);
			
		}
		if(count == 1)
		{
			SetupStars(true,false,false);
			
		}
		if(count == 2)
		{
			SetupStars(true,true,false);
			
		}
		if(count == 3)
		{
			SetupStars(true,true,true);
			
		}
		
		
	}

	/// <summary>
	/// Each slot's on and off objects get opposite states, so a slot shows its filled or its empty
	/// star, not both.
	/// </summary>
	void SetupStars(bool one, bool two, bool three)
	{

		if(Star_1_on)
		{
			Star_1_on.SetActive(one);
		}else
		{Debug.LogError("Star_1_on == false");}




		if(Star_2_on)
		{
			Star_2_on.SetActive(two);
		}else
		{Debug.LogError("Star_2_on == false");}

		if(Star_3_on)
		{
			Star_3_on.SetActive(three);
		}else
		{Debug.LogError("Star_3_on == false");}
		

		if(Star_1_off)
		{
			Star_1_off.SetActive(!one);
		}else
		{Debug.LogError("Star_1_off == false");}

		if(Star_2_off)
		{
			Star_2_off.SetActive(!two);
		}else
		{Debug.LogError("Star_2_off == false");}
		
		if(Star_3_off)
		{
			Star_3_off.SetActive(!three);
		}else
		{Debug.LogError("Star_3_off == false");}



	}




	void Awake()
	{

		SetEnableSelectSprite(false);
	}


	void Start () 
	{
		
	}
	
	
}
