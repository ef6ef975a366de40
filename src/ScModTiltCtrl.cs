/*
 * Accelerometer steering. While tilt mode is on, Update copies Input.acceleration each frame, and
 * callers read the x axis as left-right and the z axis as up-down. Both are scaled by a strength
 * and clamped to -1..1. Up-down is measured against a baseline that RefreshStart captures one
 * second after Start or after tilt is enabled, so the angle the device is held at then becomes
 * neutral. The mode is read from GameData on Start and written back by SetEnableTilt and
 * SetDisableTilt.
 */
using UnityEngine;
using System.Collections;

public class ScModTiltCtrl : MonoBehaviour
{
    public static ScModTiltCtrl Instance;
    public UILabel LabelAccelStartedUpDown;
    public UILabel LabelAccelCorrectedUpDown;
    public UILabel LabelAccelCurentUpDown;

    public float UpDownStrong = 1.5f;
    public float LeftRightStrong = 1.5f;
    public bool isDebugMode;

    /// <summary>
    /// Stays false until Start reads GameData, so IsTilt reports joystick mode before then.
    /// </summary>
    private bool isTiltEnabled;
    
    private Vector3 accelerometerCurrent = Vector3.zero;
    private Vector3 aceelerometerStarted = Vector3.zero;
    private Vector3 aceelerometerCorrected = Vector3.zero;
    private float UpDownOfsett;
    private float StartedUpDownValue;

    public bool IsTilt()
    {
        return isTiltEnabled;
    }

    public void SetEnableTilt()
    {
        GameData.Instance.SetControls(1);
        StartCoroutine(RefreshStart(1f));
        isTiltEnabled = true;
    }

    public void SetDisableTilt()
    {
        GameData.Instance.SetControls(0);
        isTiltEnabled = false;
    }

   
    private void refreshCtrls()
    {
        // A missing GameData leaves ctrl at 0, which turns tilt off. Values other than 0 and 1
        // leave the flag unchanged.
        int ctrl = 0;
        if (GameData.Instance)
        {
            ctrl = GameData.Instance.GetControls();
        } else
        {
            Debug.LogError("refreshCtrls ameData.Instance == null");
        }

        if (ctrl == 0)
        {
            isTiltEnabled = false;
            
        }

        if (ctrl == 1)
        {
            isTiltEnabled = true;

        }
        
    }

    private void RefreshCurent()
    {
        // When tilt is off, the last reading is kept rather than cleared.
        if (!isTiltEnabled)
            return;
        accelerometerCurrent = Input.acceleration;

        // debug
        if (isDebugMode && LabelAccelCurentUpDown)
        {
            LabelAccelCurentUpDown.text = accelerometerCurrent.z.ToString();
        }

    }

    public float GetLeftRightVal()
    {
        if (!isTiltEnabled)
            return 0;

        // For example, x = 0.5 with strength 1.5 gives 0.75, while x = 0.8 gives 1.2, which is
        // clamped to 1.
        float val = accelerometerCurrent.x;
        val = val * LeftRightStrong;
        if (val > 1)
            val = 1;
        if (val < -1)
            val = -1;

        return val;
    }

   IEnumerator RefreshStart(float thruTime)
    {
        yield return new WaitForSeconds(thruTime); //here you define the delay

        if(!isTiltEnabled)
            yield return null;

        aceelerometerStarted = Input.acceleration;
        StartedUpDownValue = aceelerometerStarted.z;
        // debug
        if (isDebugMode && LabelAccelStartedUpDown)
        {
            LabelAccelStartedUpDown.text = aceelerometerStarted.z.ToString();
        }

    }

    /// <summary>
    /// Clamped to -1..1 before negation, so a reading 0.3 below calibration with strength 1.5
    /// returns 0.45, one 0.8 above returns -1 and one 1 below returns 1.
    /// </summary>
    public float GetUpdownVal()
    {
        float val = CorrectedUpdown(accelerometerCurrent.z);
        val = UpDownStrong * val;
        if (val > 1)
            val = 1;
        if (val < -1)
            val = -1;

        return -val;
    }

    private float CorrectedUpdown(float rawValue)
    {
        // Positive when z is above the baseline. GetUpdownVal then negates the scaled result.
        float val = rawValue - StartedUpDownValue;

        // debug
        if (isDebugMode && LabelAccelCorrectedUpDown)
        {
            LabelAccelCorrectedUpDown.text =val.ToString();
        }
        return val;
    }

	// Use this for initialization
	void Awake () 
    {
        Instance = this;
	}

    void Start()
    {
        refreshCtrls();
        StartCoroutine(RefreshStart(1f));
    }

    void Update()
    {
        RefreshCurent();
    }
}
