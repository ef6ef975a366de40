/*
 * Each frame places an aim sprite at the aircraft's position in the current target's local space,
 * using that point's x and z as the sprite's local x and y. The sprite is hidden while no target
 * is set. SetTarget also hands the target to NavigatorRotator as its TargetTo.
 */
using UnityEngine;

public class RadarCtrl : MonoBehaviour {


	public static RadarCtrl Instance;


	public GameObject AimSprite;


	Transform currentTarget;



	public void SetTarget(Transform pos)
	{
		currentTarget = pos;

		if(NavigatorRotator.Instance)
		{
			NavigatorRotator.Instance.SetTargetTo(currentTarget.gameObject);
		}else
		{
			Debug.LogError("NavigatorRotator.Instance == null");
		}

	}

	void Awake()
	{
		Instance = this;
	}

	void UpdateAim()
	{
		if( !AimSprite )
		{
			return;
		}

		Vector3 posAir = Vector3.zero;

	
		if(AirBusCtrl.Instance)
		{
		
			posAir = AirBusCtrl.Instance.RigBodyAir.transform.position;
		}

		// Converting into the target's space makes the sprite's offset relative to the target's
		// own position and facing.
		Vector3 newPos = currentTarget.InverseTransformPoint(posAir);


		Vector2 newPosVec2 = new Vector2(newPos.x,newPos.z);



		AimSprite.transform.localPosition = newPosVec2;

		Debug.Log(newPos);



	}


	// Update is called once per frame
	void Update () 
	{
		if( !currentTarget)
		{
			AimSprite.SetActive(false);
		}else
		{
			AimSprite.SetActive(true);
			UpdateAim();
		}


	}
}
