/*
 * Handles the two control-choice buttons. Each button stores the chosen mode in ScModTiltCtrl,
 * plays a click and starts level 0 through Load0LevelLogic. That method shows the loading window
 * and an interstitial ad, then asks LevelsCtrl to play. Missing singletons are skipped, but a
 * missing LevelsCtrl, or a missing ScModTiltCtrl on the tilt button, is logged as an error.
 */
using UnityEngine;

public class ControlsWnd : MonoBehaviour {

    public void ClickedButtonCtrl()
    {
        if (ScModTiltCtrl.Instance)
        {
            ScModTiltCtrl.Instance.SetDisableTilt();
        }

        Load0LevelLogic();

        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }
    }

    public void ClickedTiltCtrl()
    {
        

        if (ScModTiltCtrl.Instance)
        {
            // SetEnableTilt also schedules a new calibration of the up-down baseline one second
            // later.
            ScModTiltCtrl.Instance.SetEnableTilt();
        } else
        {
            Debug.LogError("ClickedTiltCtrl ScModTiltCtrl.Instance == null");
        }

        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }

        Load0LevelLogic();
    }

    private void Load0LevelLogic()
    {
        // show loading
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLoadingWnd();
        }

        if (AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.ShowInterstitial();
        }

        // load level
        if (LevelsCtrl.Instance != null)
        {
            LevelsCtrl.Instance.Play(0);
        }
        else
        {
            Debug.LogError("ControlsWnd Load0LevelLogic LevelsCtrl.Instance == null");
        }
    }
}
