/*
 * In-game HUD window that exposes itself as a static Instance and forwards the menu and camera
 * buttons to WndCtrl and CameraPlayerCtrl. It also toggles the cabin overlay and clears the timer
 * label on Start. Each time the window is enabled it reads the control mode from ScModTiltCtrl and
 * shows the on-screen joystick only when tilt control is off.
 */
using UnityEngine;

public class GamePlayWnd : MonoBehaviour {

    public static GamePlayWnd Instance;
    public GameObject CabineTexture;
    public GameObject Joystic;
    public UILabel TimerLabel;
    /// <summary>
    /// When true, button presses are written to the log.
    /// </summary>
    public bool IS_DEBUG = true;

    public void ShowCabine(bool isShow)
    {
        if (CabineTexture)
        {
            CabineTexture.SetActive(isShow);
        }
        
    }
    // Call this function to Show menu
    public void PressedMenu()
    {
        if (IS_DEBUG)
            Debug.Log("GamePlayWnd PressedMenu");

        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowPauseWnd();
        }

        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }
    }

    // Call this function to change view in game
    public void ChangeCameraView()
    {

        if (IS_DEBUG)
            Debug.Log("GamePlayWnd ChangeCameraView");

        if (CameraPlayerCtrl.Instance)
        {
            CameraPlayerCtrl.Instance.ChangeView();
        }
        else
        {
            Debug.LogError("ChangeCameraView : CameraPlayerCtrl.Instance == null");
        }
    }

    void ResetLabelTimer()
    {
        if (TimerLabel)
        {
            TimerLabel.text = string.Empty;
        }
    }

    void RefreshControls()
    {
        // Defaults to joystick mode, so if ScModTiltCtrl has no instance yet the joystick stays
        // visible.
        bool isTilt = false;
        if (ScModTiltCtrl.Instance)
        {
            isTilt = ScModTiltCtrl.Instance.IsTilt();
        } else
        {
            Debug.LogError("ScModTiltCtrl.Instance == null");
        }

        if (Joystic)
        {
            Joystic.SetActive(!isTilt);
        } else
        {
           Debug.LogError("Joystic == null");
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ResetLabelTimer();
    }

    void OnEnable()
    {
        RefreshControls();
    }
}
