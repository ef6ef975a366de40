/*
 * Turns an on-screen joystick knob's local position into two axes for the plane controller. Each
 * frame it clamps the knob inside the BoxCollider found at Start, divides its offset by half the
 * box size to get values from -1 to 1, optionally rolls the knob by the X axis, and, once
 * released, eases it back to the centre.
 */
using UnityEngine;

public class JoyStickCtrl : MonoBehaviour {

	public static JoyStickCtrl Instance;
	public Transform Pivot;
	public bool isDebugXYAxises = false;
	public float TiltAngle = 45f;
	public bool isTiltWhenLeftOrRight = false;
	public bool TiltRevers = false;
	public float XaxisCurrent = 0f;
	public float YaxisCurrent = 0f;
	/// <summary>
	/// Set by the press-down and press-up handlers; while true the knob is not pulled back to
	/// centre.
	/// </summary>
	public bool isJoystickListen = false;
	BoxCollider JoystickCollider;
	Vector2 clickedPos = Vector2.zero;
	float Xaxis = 0f;
	float Yaxis = 0f;
	public float SpeedToResetPosition = 1f;
    public float GetXaxis()
    {
        return XaxisCurrent;
    }
    public float GetYaxis()
    {
        return YaxisCurrent;
    }
	void ListenJoystickPress()
	{
		if (!isJoystickListen)
			return;

		GetClickedCoordinates();
	}
	void GetClickedCoordinates()
	{
		clickedPos = Pivot.transform.localPosition;
	}
    public void OnPressDownJoyStick()
    {
        isJoystickListen = true;
    }
	public void OnPressUpJoyStick()
	{
		isJoystickListen = false;
	}
    public void OnDragOut()
    {
    }
	void BlockMoveAroundCollider()
	{
		if (!JoystickCollider)
			return;

		float ColWidthX = JoystickCollider.size.x;
		float ColWidthY = JoystickCollider.size.y;
		Vector3 tmpCurrentPos = Pivot.localPosition;
		// Clamping runs before CalculateXYaxis in Update, which keeps the axes within -1 to 1.
		if (Pivot.localPosition.x < -ColWidthX / 2)
		{
			tmpCurrentPos.x = -ColWidthX / 2;
		}
		if (Pivot.localPosition.x > ColWidthX / 2)
		{
			tmpCurrentPos.x = ColWidthX / 2;
		}
		if (Pivot.localPosition.y < -ColWidthY / 2)
		{
			tmpCurrentPos.y = -ColWidthY / 2;
		}
		if (Pivot.localPosition.y > ColWidthY / 2)
		{
			tmpCurrentPos.y = ColWidthY / 2;
		}
		Pivot.localPosition = tmpCurrentPos;
	}

	void TiltWhenLeftOrRight()
	{
		if (!isTiltWhenLeftOrRight)
			return;

		Vector3 tmpEuler = Pivot.transform.localEulerAngles;
		// Example: X 0.5 with TiltAngle 45 gives 22.5, negated to -22.5 unless TiltRevers is set.
		float tmpAngle = TiltAngle * XaxisCurrent;
		if (!TiltRevers)
			tmpAngle = -tmpAngle;

		tmpEuler.z = tmpAngle;
		Pivot.transform.localEulerAngles = tmpEuler;
	}
	void Start () {
		JoystickCollider =  transform.GetComponent<BoxCollider>();
		if (!JoystickCollider)
			Debug.LogError("JoystickCollider not enabled in joystick");
	}
	void CalculateXYaxis()
	{
		float CurrentPivotX = Pivot.localPosition.x;
		float CurrentPivotY = Pivot.localPosition.y;

		float ColWidthX = JoystickCollider.size.x;
		float ColWidthY = JoystickCollider.size.y;

		// Example: a box 200 wide with the knob at x 50 gives 50/100 = 0.5; results are rounded to
		// three decimals.
		float tmpXaxisCurrent = CurrentPivotX / (ColWidthX/2);
		float tmpYaxisCurrent = CurrentPivotY / (ColWidthY/2);
		tmpXaxisCurrent = (float)System.Math.Round(tmpXaxisCurrent, 3);
		tmpYaxisCurrent = (float)System.Math.Round(tmpYaxisCurrent, 3);
		
		XaxisCurrent = tmpXaxisCurrent;
		YaxisCurrent = tmpYaxisCurrent;
		if(isDebugXYAxises)
			Debug.Log("Xaxis = "+ tmpXaxisCurrent + "| Yaxis = "+tmpYaxisCurrent);
	}
	void Stabilise()
	{
		if (isJoystickListen)
			return;

		// Each frame closes a deltaTime*SpeedToResetPosition fraction of the gap while keeping z,
		// so the knob approaches centre without snapping.
		Pivot.localPosition = Vector3.Lerp(Pivot.localPosition, 
		                                   new Vector3(0,0,Pivot.localPosition.z), 
		                                   Time.deltaTime * SpeedToResetPosition);
	}
	void Update () {
		ListenJoystickPress();
		BlockMoveAroundCollider();
		CalculateXYaxis();
		TiltWhenLeftOrRight();
        Stabilise();
	}
	void Awake()
	{
		Instance = this;
	}
}
