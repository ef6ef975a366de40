/*
 * The game is paused while this window is enabled. OnEnable sets Time.timeScale to 0 and turns the
 * camera blur on, and OnDisable sets it back to 1 and turns the blur off. Each button plays the
 * click sound, then hands off to WndCtrl, LevelsCtrl or ScModTiltCtrl, and the two control buttons
 * also refresh the tutorial.
 */
using UnityEngine;

/// <summary>
/// While open the game stands still and the view is blurred.
/// </summary>
public class PauseWnd : MonoBehaviour {

    public void ClickedResume()
    {
        ButtonClick();

        if (WndCtrl.Instance)
        {
            // Showing the gameplay window makes WndCtrl hide this one. This window's OnDisable is
            // then what sets the time scale back to 1.
            WndCtrl.Instance.ShowGamePlayWnd();
        }
    }

    public void ClickedRestart()
    {
        ButtonClick();

        if (LevelsCtrl.Instance)
        {
            // Restart leaves the window switching to LevelsCtrl; nothing here hides the pause
            // window.
            LevelsCtrl.Instance.RestartLevel();
        }
        else
        {
            Debug.LogError("PauseWnd ClickedRestart LevelsCtrl.Instance == null");
        }
    }

    public void ClickedLevelList()
    {
        ButtonClick();

        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLevelSelectWnd();
        }
    }

    public void ClickedButtonCtrl()
    {
        ButtonClick();

        if (ScModTiltCtrl.Instance)
        {
            ScModTiltCtrl.Instance.SetDisableTilt();
        }

        // The tutorial is refreshed only after the control mode has changed, so it sees the new
        // mode.
        RefreshTutorial();
    }

    public void ClickedTiltCtrl()
    {
        ButtonClick();

        if (ScModTiltCtrl.Instance)
        {
            ScModTiltCtrl.Instance.SetEnableTilt();
        }
        else
        {
            Debug.LogError("PauseWnd ClickedTiltCtrl ScModTiltCtrl.Instance == null");
        }

        RefreshTutorial();
    }

    void RefreshTutorial()
    {
        if (ScModTutorial.Instance)
        {
            ScModTutorial.Instance.RefreshOnPauseChanges();
        }
    }

    void ButtonClick()
    {
        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }
    }

    void SetPause(bool isPause)
    {
        Time.timeScale = isPause ? 0f : 1f;

        if (CameraPlayerCtrl.Instance)
        {
            CameraPlayerCtrl.Instance.BlurEnable(isPause);
        }
    }

    void OnEnable()
    {
        SetPause(true);
    }

    void OnDisable()
    {
        SetPause(false);
    }
}
