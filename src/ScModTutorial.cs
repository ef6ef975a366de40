/*
 * Step-by-step flight tutorial driven by one coroutine chain. StartTutorial clears any running
 * sequence and hides every hint, then TutorialRoutine runs its sub-coroutines in order. It shows a
 * speed-up hint and waits for speed, then swaps in a joystick or tilt hint and waits for takeoff.
 * Next it flashes a waypoint label, waits for isAllCheked, shows a slow-down label, waits for
 * landing and shows a speed-down label. Everything is hidden five seconds later. StopTutorial
 * hides all hints and stops the chain, and RefreshOnPauseChanges swaps the joystick and tilt hints
 * if the control mode changed.
 */
using UnityEngine;
using System.Collections;

public class ScModTutorial : MonoBehaviour {

    public static ScModTutorial Instance;

    public GameObject SpeedUpObj;
    public GameObject JoystickObj;
    public GameObject AcceleratorUpObj;
    public GameObject SpeedUpLabel;
    public GameObject JoystickLabel;
    public GameObject AcceleratorUpLabel;
    public GameObject WayPointLabel;
    public GameObject SlowDownLabel;
    public GameObject SpeedDownLabel;
    /// <summary>
    /// Polled by WaitSlowDownLabel. Nothing in this class sets it, so the slow-down step waits
    /// until another component makes it true.
    /// </summary>
    public bool isAllCheked;
    public bool ISDEBUG = true;

    private bool isTilt;

    public void StartTutorial()
    {
        // Stopping first means a repeated start restarts the sequence instead of running two
        // chains.
        StopAllCoroutines();
        HideAll();

        if (ISDEBUG)
            Debug.Log("ScModTutorial : StartTutorial");

        if (!ScModTiltCtrl.Instance)
        {
            Debug.LogError("ScModTutorial StartTutorial ScModTiltCtrl.Instance == null");
        }

        // Cached here but read again after the speed wait, so a mode change in between is still
        // picked up.
        isTilt = ScModTiltCtrl.Instance.IsTilt();

        StartCoroutine(TutorialRoutine());
    }

    public void StopTutorial()
    {
        HideAll();

        // The nested waits are started on this component too, so this stops them along with
        // TutorialRoutine.
        StopAllCoroutines();
    }

    IEnumerator TutorialRoutine()
    {
        HideAll();

        if (ISDEBUG)
            Debug.Log("ScModTutorial : TutorialButton");

        // first step
        ShowSpeedUp(true);


        // wait speed
        yield return StartCoroutine(WaitSpeed());

        // wait player on Air
        yield return StartCoroutine(WaitOnAir());

        // Show Labe Wayponts
        yield return StartCoroutine(ShowLabelWaypoints());

        // wait slow down label
        yield return StartCoroutine(WaitSlowDownLabel());

        // wait player on land
        yield return StartCoroutine(WaitOnGround());

        // Hide all
        
        yield return new WaitForSeconds(5);

        StopTutorial();

    }

    IEnumerator WaitSpeed()
    {

        yield return new WaitForSeconds(1f);

        // The first check comes after one second, and polling then repeats every half second until
        // speed reaches 50. Without an AirBusCtrl the speed reads 0, so this keeps waiting.
        while (GetPlayerSpeed() < 50)
        {
            yield return new WaitForSeconds(.5f);

        }

        if (ScModTiltCtrl.Instance)
        {
            isTilt = ScModTiltCtrl.Instance.IsTilt();
        }

        if (isTilt)
        {
            ShowAcceleratorUp(true);
        }
        else
        {
            ShowJoystick(true);
        }

        ShowSpeedUp(false);
        

    }

    IEnumerator WaitOnAir()
    {
        // Without an AirBusCtrl this reads false, so the tutorial waits here.
        while(!IsPlayerInAir())
        {
            yield return new WaitForSeconds(.5f);
        }

        ShowJoystick(false);
        ShowAcceleratorUp(false);
    }

    IEnumerator ShowLabelWaypoints()
    {
        // The waypoint label appears two seconds after takeoff and stays for five.
        yield return new WaitForSeconds(2);
        ShowLabelWaypoints(true);

        yield return new WaitForSeconds(5);

        ShowLabelWaypoints(false);
    }

    IEnumerator WaitSlowDownLabel()
    {
        while (!IsAllWaypointChecked())
        {
            yield return new WaitForSeconds(.5f);
        }

        ShowLabelSlowDown(true);
    }

    IEnumerator WaitOnGround()
    {
        // Ends at once if the player is already on the ground, and also when AirBusCtrl is
        // missing.
        while (IsPlayerInAir())
        {
            yield return new WaitForSeconds(.5f);
        }

        ShowLabelSlowDown(false);
        ShowSpeedDown(true);
    }

    void ShowSpeedUp(bool isShow)
    {
        if (SpeedUpObj)
        {
            SpeedUpObj.SetActive(isShow);
        }
        else
        {
            Debug.LogError("SpeedUpObj == null");
        }

        if (SpeedUpLabel)
        {
            SpeedUpLabel.SetActive(isShow);
        }
        else
        {
            Debug.LogError("SpeedUpLabel == null");
        }
    }

    void ShowJoystick(bool isShow)
    {
        if (JoystickObj)
        {
            JoystickObj.SetActive(isShow);
        }
        else
        {
            Debug.LogError("JoystickObj == null");
        }

        if (JoystickLabel)
        {
            JoystickLabel.SetActive(isShow);
        }
        else
        {
            Debug.LogError("JoystickLabel == null");
        }
    }

    void ShowAcceleratorUp(bool isShow)
    {
        if (AcceleratorUpObj)
        {
            AcceleratorUpObj.SetActive(isShow);
        }
        else
        {
           Debug.LogError("AcceleratorUpObj == null");
        }

        if (AcceleratorUpLabel)
        {
            AcceleratorUpLabel.SetActive(isShow);
        }
        else
        {
            Debug.LogError("AcceleratorUpLabel == null");
        }

    }

    void ShowLabelWaypoints(bool isShow)
    {
        if (WayPointLabel)
        {
            WayPointLabel.SetActive(isShow);
        }
        
    }

    void ShowLabelSlowDown(bool isShow)
    {
        if (SlowDownLabel)
        {
            SlowDownLabel.SetActive(isShow);
        }

    }

    void ShowSpeedDown(bool isShow)
    {
        
        if (SpeedDownLabel)
        {
            SpeedDownLabel.SetActive(isShow);
        }
        else
        {
            Debug.LogError("SpeedDownLabel == null");
        }

    }

    float GetPlayerSpeed()
    {
        float speed = 0;
        if (AirBusCtrl.Instance)
        {
            speed = AirBusCtrl.Instance.GetSpeed();
        }

        return speed;
    }

    bool IsPlayerInAir()
    {
        bool isAir = false;

        if (AirBusCtrl.Instance)
        {
            isAir = AirBusCtrl.Instance.IsOnAir();
        }

        return isAir;
    }

    bool IsAllWaypointChecked()
    {
        return isAllCheked;
    }

    void TutorialTilt()
    {
        if (ISDEBUG)
            Debug.Log("ScModTutorial : TutorialTilt");
    }

    public void RefreshOnPauseChanges()
    {
        bool isTilt = false;

        if (ScModTiltCtrl.Instance)
        {
            isTilt = ScModTiltCtrl.Instance.IsTilt();
        }

        //tilt
        if (JoystickObj.activeSelf && isTilt)
        {
            ShowJoystick(false);
            ShowAcceleratorUp(true);
        }


        //joystick
        if (AcceleratorUpObj.activeSelf && !isTilt)
        {
            ShowJoystick(true);
            ShowAcceleratorUp(false);
        }
    }

    /// <summary>
    /// Used before a run, on stop and on Start, so no hint is left over from an earlier run.
    /// </summary>
    void HideAll()
    {
        ShowSpeedUp(false);
        ShowJoystick(false);
        ShowLabelWaypoints(false);
        ShowLabelSlowDown(false);
        ShowSpeedDown(false);
        ShowAcceleratorUp(false);
    }

    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        HideAll();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
