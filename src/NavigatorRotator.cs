/*
 * Points a navigator arrow from TargetFrom toward TargetTo and moves a child sprite outward by
 * their distance. Both updates run on a coroutine started in Start every RefreshIntervalSec
 * seconds. The arrow's roll is the angle between TargetFrom's forward direction and the direction
 * to TargetTo, signed around world up. RadarCtrl supplies TargetTo; when either target is missing,
 * both updates are skipped.
 */
using UnityEngine;
using System.Collections;

public class NavigatorRotator : MonoBehaviour {




	public static NavigatorRotator Instance;

	public bool IS_DEBUG_Distance = true;

	public GameObject ArrowSpriteObject;
	public GameObject SpriteChild;


	public GameObject TargetFrom;
	public GameObject TargetTo;


	/// <summary>
	/// The first update happens only after one interval has passed.
	/// </summary>
	public float RefreshIntervalSec = 0.5f;


	/// <summary>
	/// Distance 25 with scale 0.2 gives an offset of 5. With scale 1 and MaxRadiusRadar 10, the
	/// same distance is clamped to 10.
	/// </summary>
	public float DistanceToRadarScale = 1.0f;

	public float MaxRadiusRadar = 10;

	float currentAngle;





	#region publicFunctions

	public void SetTargetFrom(GameObject targetFrom)
	{
		TargetFrom = targetFrom;
	}
	public void SetTargetTo(GameObject targetTo)
	{
		TargetTo = targetTo;
	}

	
	public void SetTargets(GameObject targetFrom, GameObject targetTo)
	{
		TargetFrom = targetFrom;
		TargetTo = targetTo;
	}

	#endregion



	#region privateFunctions

	IEnumerator UpdateNavigator()
	{

		while(true)
		{
			yield return new WaitForSeconds(RefreshIntervalSec);	

			UpdateToTarget();

			UpdateMagnitude();
		}

	}


	void UpdateToTarget()
	{
		if(!TargetFrom || !TargetTo)
		{
			return ;
		}

		// The direction keeps its vertical part, so a height difference adds to the angle's size;
		// only the sign is taken around world up.
		Vector3 directionVector = TargetTo.transform.position - TargetFrom.transform.position;

		directionVector.Normalize();

		Vector3 forwardVector = TargetFrom.transform.forward;



		float dAngle = SignedAngleBetween (directionVector, forwardVector, Vector3.up);


		if(ArrowSpriteObject)
		{

			
			// Sets the world rotation as a roll about Z. A target 90° to the right of forward
			// gives -90.
			ArrowSpriteObject.transform.rotation = Quaternion.AngleAxis( dAngle, Vector3.forward);	
		}
		
		

	}


	float SignedAngleBetween (Vector3 a,Vector3 b,Vector3 n) 
	{
		// angle in [0,180]
		float angle = Vector3.Angle (a,b);
		// For a = right (1,0,0) and b = forward (0,0,1), Cross is (0,-1,0) and its dot with up is
		// -1, giving -90. Mathf.Sign returns 1 for 0, so parallel vectors give a positive angle.
		float sign = Mathf.Sign (Vector3.Dot (n,Vector3.Cross (a,b)));
		
		// angle in [-179,180]
		float signed_angle = angle * sign;
		
		return signed_angle;
	}
	


	void UpdateMagnitude()
	{

		if(!SpriteChild)
		{
			return;
		}
	
		float newPosY = 0.0f;

		if(!TargetTo || !TargetFrom)
		{
			return ;
		}		

		float dist = Vector3.Distance(TargetFrom.transform.position, TargetTo.transform.position);

		if(IS_DEBUG_Distance)
		{
			Debug.Log("Radar distance = " + dist);
		}
		newPosY = dist * DistanceToRadarScale;



		
	

		if(newPosY > MaxRadiusRadar)
		{
			newPosY = MaxRadiusRadar;
		}



		// Only the local Y changes; X and Z keep their scene values.
		SpriteChild.transform.localPosition = new Vector3 ( SpriteChild.transform.localPosition.x, newPosY, SpriteChild.transform.localPosition.z );





	}
	#endregion
	void Awake()
	{

		Instance = this;
	}


	void Start () 
	{
		if(!ArrowSpriteObject)
		{
			Debug.LogError("NavigatorRotator error: ArrowSpriteObject not seted in Editor");
		}

		if(!SpriteChild)
		{
			Debug.LogError("NavigatorRotator error: child point not seted in editor");
		}



		// The coroutine loops for the object's lifetime.
		StartCoroutine(UpdateNavigator());

	}

}
