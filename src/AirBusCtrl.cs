/*
 * Flies the player's plane. Each physics step it turns and rolls the rigidbody from eased inputs,
 * pushes it forward, samples its speed and adds a downward force. It then reads throttle from the
 * accelerate slider and steering from the joystick or device tilt, and poses the tail surfaces.
 * Each frame it eases the rotation inputs, toggles trails by speed, animates the landing gear
 * toward its target and feeds the speed meter. Trigger and collision listeners reach it through
 * the static Instance to call SetOnGround and Crush.
 */
using UnityEngine;
using System.Collections;

public class AirBusCtrl : MonoBehaviour {
    public static AirBusCtrl Instance;
	public Rigidbody RigBodyAir;
	public float MaxVelosity = 10f;
	public float MaxVelosityRadar = 10f;
	public float MaxForce = 100f;
	public float CurrentForce = 0f;
	private float CurrentVelosity = 0;
	/// <summary>
	/// Steering inputs, overwritten each physics step by UpdateControlsFromUI when the joystick or
	/// tilt controller exists, so values from LeftRight and UpDown last only until then.
	/// </summary>
	public float leftRightVal = 0f;
	public float upDownVal = 0f;

	public TrailRenderer TrailLeft;
	public TrailRenderer TrailRight;
	public float SpeedOnEnableTrails = 10f;
	public GameObject BackCenterWing;
	public GameObject BackLeftWing;
	public GameObject BackRightWing;
	public GameObject LeftWing;
	public GameObject RightWing;
	public float BackCenterKoeficent = 30f;
	public float BackLeftRightCoeficent = 20f;
	public float MaksHorisAngle = 20f;

	public GameObject WheelsPivotleft;
	public GameObject WheelsPivotRight;
	public GameObject WheelsPivotForward;
	/// <summary>
	/// From angles are the lowered gear pose and To angles the retracted one; the Current values
	/// ease toward the targets held in the tmpTo fields.
	/// </summary>
	float ForwardWheelRotFrom = 0f;
	float ForwardWheelRotTo = 90f;
	float ForwardWheelCurrentX = 0f;
	float LeftWheelRotFrom = 0f;
	float LeftWheelRotTo = 90f;
	float LeftWheelCurrent = 0f;
	float RightWheelRotFrom = 0f;
	float RightWheelRotTo = -90f;
	float RightWheelCurrent = 0f;
	float wheelsAnimationSpeed = 1f;

	float tmpToLeft = 0f;
	float tmpToRight = 0f;
	float tmpToForward = 0f;

	public bool ISdebugSpeed = true;

	public GameObject Body_ModelForhideOn_Crash;
	bool isCrashed = false;

	bool isOnGround = false;
    float maxDownForce = 10f;

    public float EnginePitchFrom = 0.8f;
    public float EnginePitchTo = 1.2f;

	void UpdateWings()
    {
        BackWings();
	}


    void BackWings()
    {
        if(BackCenterWing)
        {
            // Example: leftRightVal 1 with coefficient 30 yaws the centre surface by -30 degrees;
            // upDownVal -1 with coefficient 20 pitches both rear surfaces by 20 degrees.
            float BackCenterVal = leftRightVal * BackCenterKoeficent;
            BackCenterWing.transform.localRotation = Quaternion.Euler(0f, -BackCenterVal, 0f);
        }

        if(BackLeftWing && BackRightWing)
        {
            float BackLeftRightVal = upDownVal * BackLeftRightCoeficent;
            BackLeftWing.transform.localRotation = Quaternion.Euler(-BackLeftRightVal, 0f, 0f);
            BackRightWing.transform.localRotation = Quaternion.Euler(-BackLeftRightVal, 0f, 0f);
        }
    }
	public void ShowWheels()
	{
		if (!WheelsPivotleft || !WheelsPivotRight || !WheelsPivotForward)
		{
			Debug.LogError("AirBusCtrl ShowWheels: !WheelsPivotleft || !WheelsPivotRight");
			return;
		}
		// Pivots are activated before the targets change so the per-frame easing animates the gear
		// down.
		WheelsPivotleft.SetActive(true);
		WheelsPivotRight.SetActive(true);
		WheelsPivotForward.SetActive(true);

		tmpToLeft = LeftWheelRotFrom;
		tmpToRight = RightWheelRotFrom;
		tmpToForward = ForwardWheelRotFrom;
        if (SndCtrl.Instance)
            SndCtrl.Instance.WheelsClose();
	}
	public void HideWheels()
	{
		if (!WheelsPivotleft || !WheelsPivotRight || !WheelsPivotForward)
		{
			Debug.LogError("AirBusCtrl HideWheels: !WheelsPivotleft || !WheelsPivotRight");
			return;
		}

        tmpToLeft = LeftWheelRotTo;
        tmpToRight = RightWheelRotTo;
        tmpToForward = ForwardWheelRotTo;

        if (SndCtrl.Instance)
            SndCtrl.Instance.WheelsClose();
        // The pivots are deactivated after three seconds, once the retract animation has mostly
        // finished, unless the wheels were lowered again meanwhile.
        StartCoroutine(HideWheelsTime());
	}

	void RefreshWheelsHiding()
	{
		// Each frame closes a deltaTime*wheelsAnimationSpeed fraction of the gap, about 1.7% at 60
		// fps, so the angles approach the target without quite reaching it.
		LeftWheelCurrent = Mathf.Lerp(LeftWheelCurrent, tmpToLeft, Time.deltaTime * wheelsAnimationSpeed);
		RightWheelCurrent = Mathf.Lerp(RightWheelCurrent, tmpToRight, Time.deltaTime * wheelsAnimationSpeed);
		ForwardWheelCurrentX =  Mathf.Lerp(ForwardWheelCurrentX, tmpToForward, Time.deltaTime * wheelsAnimationSpeed);

		WheelsPivotleft.transform.localEulerAngles = new Vector3( 0, 0, LeftWheelCurrent);
		WheelsPivotRight.transform.localEulerAngles = new Vector3(0, 0 ,RightWheelCurrent);
		WheelsPivotForward.transform.localEulerAngles = new Vector3(ForwardWheelCurrentX, 0, 0);
	}
	IEnumerator HideWheelsTime()
	{
		yield return new WaitForSeconds(3f);
		// If ShowWheels ran during the wait, the left target is the lowered angle again and the
		// gear stays active.
		if (tmpToLeft != LeftWheelRotTo)
			yield break;

		WheelsPivotleft.SetActive(false);
		WheelsPivotRight.SetActive(false);
		WheelsPivotForward.SetActive(false);
	}
	public void Crush()
	{
        // The engine-stop and crash sounds play on every call; only the steps after the isCrashed
        // check run once.
        if (SndCtrl.Instance)
            SndCtrl.Instance.EngineStop();
        if (SndCtrl.Instance)
            SndCtrl.Instance.PlayerCrush();

		if (isCrashed)
			return;
        if (CameraPlayerCtrl.Instance)
            CameraPlayerCtrl.Instance.CrushCamSet();

        if (PlayerExplosion.Instance)
            PlayerExplosion.Instance.Spawn(RigBodyAir.transform.position);

		if(RigBodyAir)
			RigBodyAir.isKinematic = true;

		if (PlayerSpawner.Instance)
		{
			HidePlayerModel();
            PlayerSpawner.Instance.SpawnCrashed(RigBodyAir.transform);
		}


		StartCoroutine(ShowGameOverUI());

		isCrashed = true;
	}
	IEnumerator ShowGameOverUI()
	{
		yield return new WaitForSeconds(3f);
		
		if(WndCtrl.Instance)
			WndCtrl.Instance.ShowLevelFailWnd();

		yield break;
	}
	void HidePlayerModel()
	{
		if (Body_ModelForhideOn_Crash)
			Body_ModelForhideOn_Crash.SetActive(false);
	}
	void RefreshSpeedMeter()
	{
		// Example: speed 5 with MaxVelosityRadar 10 gives 50; speeds above the radar maximum give
		// more than 100.
		float percent = CurrentVelosity / MaxVelosityRadar * 100;
		if(SpeedMeter.Instance)
			SpeedMeter.Instance.SetPercent(percent);
    }

    public float GetSpeed()
    {
        return CurrentVelosity;
    }
    public bool IsOnAir()
    {
        return !isOnGround;
    }

    public void SetOnGround(bool val)
    {
        isOnGround = val;
        // The contact sound plays for both touchdown and lift-off.
        if(SndCtrl.Instance)
            SndCtrl.Instance.WheelsContact();

    }

    void UpdateDownForce()
    {
        if (!RigBodyAir)
            return;
        // The push shrinks as speed and thrust grow: MaxVelosity 10, speed 20, MaxForce 100 and
        // thrust 100 give 10*10/20*1 = 5; at lower speed or thrust it grows until the cap below
        // limits it to maxDownForce.
        float dowForce = (maxDownForce * MaxVelosity / CurrentVelosity) * (MaxForce / CurrentForce);
        if (dowForce == 0)
            dowForce = 0.01f;

        if (dowForce > maxDownForce)
            dowForce = maxDownForce;

        RigBodyAir.AddForce(Vector3.down * dowForce);
    }

	void CheckEnableTrails()
	{
		bool tmpEnableVal = false;
		if(RigBodyAir.velocity.magnitude < SpeedOnEnableTrails)
			tmpEnableVal = false;
		else
			tmpEnableVal = true;

		EnableTrails(tmpEnableVal);
	}
	void EnableTrails(bool isEnable)
	{
		if (TrailLeft)
			TrailLeft.enabled = isEnable;
		if (TrailRight)
			TrailRight.enabled = isEnable;

	}
    /// <summary>
    /// Example with MaxForce 100 and pitch range 0.8 to 1.2: slider 0.5 gives force 50 and engine
    /// pitch 0.5*0.4+0.8 = 1.0.
    /// </summary>
    float ConvertAxisAcceleratToForce(float axisAcc)
	{
        if (SndCtrl.Instance)
            SndCtrl.Instance.EnginePitch(CalculatePitchEngine(axisAcc));

		return MaxForce * axisAcc;
	}


    float CalculatePitchEngine(float accelCalue)
    {
        float pitchRange = EnginePitchTo - EnginePitchFrom;
        return (accelCalue * pitchRange) + EnginePitchFrom;
    }
    void UpdateControlsFromUI()
	{
		if (AccelerateListener.Instance)
		{
			float accVal = AccelerateListener.Instance.GetAccelerateVal();
			CurrentForce = ConvertAxisAcceleratToForce( accVal); 
		}

		// Tilt wins: the joystick is read only when the tilt controller is absent or reports tilt
		// off.
		bool isUseTilt = false;
		if(ScModTiltCtrl.Instance)
		if(ScModTiltCtrl.Instance.IsTilt())
			isUseTilt = true;

		if(!isUseTilt)
		if (JoyStickCtrl.Instance)
		{
			leftRightVal = JoyStickCtrl.Instance.GetXaxis();
			upDownVal = JoyStickCtrl.Instance.GetYaxis();
		}

		if(isUseTilt)
		if(ScModTiltCtrl.Instance)
		{
			leftRightVal = ScModTiltCtrl.Instance.GetLeftRightVal();
			upDownVal = ScModTiltCtrl.Instance.GetUpdownVal();
		}
	}
	public void LeftRight(float LRvalue)
	{
		leftRightVal = LRvalue;
	}
	public void UpDown(float UpDownValue)
	{
		upDownVal = UpDownValue;
	}
	void AccelerateRefresh()
	{
		if (RigBodyAir)
		{ 
			// In the air thrust is raised to at least 50, so the plane keeps moving with the
			// slider at zero; the raised value stays until the slider is read again.
			if(!isOnGround)
			if(CurrentForce < 50)
			CurrentForce = 50;

			RigBodyAir.AddRelativeForce(Vector3.forward * CurrentForce, ForceMode.Force);
		}
	}
	float rotLeftRightVal = 0f;
	float rotUpDownVal = 0f;
	float zRotate = 0;
	void RotLerpSRefresh()
	{
		// Targets are a tenth of the input for roll and half for pitch and yaw, eased by deltaTime
		// so stick changes turn the plane gradually.
		rotZvalue = Mathf.Lerp(rotZvalue, leftRightVal / 10 , Time.deltaTime);
		rotUpDownVal = Mathf.Lerp(rotUpDownVal, upDownVal / 2 , Time.deltaTime);
		rotLeftRightVal = Mathf.Lerp(rotLeftRightVal, leftRightVal / 2 , Time.deltaTime);
	}
	void RotationRefresh()
	{
		if (GetSpeed() < 20)
			return;

		if (RigBodyAir)
		{
		// The eased values are added to the Euler angles every physics step, so they act as turn
		// rates: upDownVal 1 settles at 0.5 degrees of pitch per step, and no turning happens
		// below speed 20.
		RigBodyAir.rotation =	
			Quaternion.Euler( RigBodyAir.rotation.eulerAngles + 
			                 new Vector3(rotUpDownVal, rotLeftRightVal, rotZvalue ));
		}
	}

	float tmpRotLeftVal = 0f;
	void TiltOnRightLeft()
	{
		float speed = 1f;
		Vector3 tmpEuler = RigBodyAir.rotation.eulerAngles;
		if (isOnGround)
		{ 
			tmpRotLeftVal = Mathf.Lerp(tmpRotLeftVal,0f,Time.deltaTime * speed);
		}
		else
		{
			tmpRotLeftVal = Mathf.Lerp(tmpRotLeftVal, rotLeftRightVal, Time.deltaTime * speed);
		}

		float ZRotCoeficent = 100;
        // This replaces the z angle RotationRefresh wrote earlier in the step; in the air,
        // rotLeftRightVal 0.5 settles to a bank of -50 degrees.
        tmpEuler.z = -tmpRotLeftVal * ZRotCoeficent;
		if (RigBodyAir)
		{
			RigBodyAir.rotation = Quaternion.Euler(tmpEuler);
		}
	}



    float rotZvalue = 0f;
    void Awake()
    {
        Instance = this;
    }
	void Start () {
		isCrashed = false;

		if(!RigBodyAir)
		Debug.LogError("RigBodyAir == null");
		if(AccelerateListener.Instance)
		AccelerateListener.Instance.Reset();

		NavigatorRotator.Instance.SetTargetFrom(RigBodyAir.gameObject);
        if (SndCtrl.Instance)
            SndCtrl.Instance.EngineStart();
    }
    void Update()
    {
        RotLerpSRefresh();
        CheckEnableTrails();
        RefreshWheelsHiding();
        RefreshSpeedMeter();
    }
	void FixedUpdate () {
		// Thrust and rotation use inputs read on the previous step, since UpdateControlsFromUI
		// runs after them; the down force uses the speed sampled just before it.
		RotationRefresh();
		AccelerateRefresh();
		TiltOnRightLeft();
		CurrentVelosity = RigBodyAir.velocity.magnitude;
        UpdateDownForce();
        UpdateControlsFromUI();
        UpdateWings();

		if(ISdebugSpeed)
		if(RigBodyAir)
			Debug.Log("speed of plain = "+CurrentVelosity);
	}
}
