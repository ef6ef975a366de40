using UnityEngine;

public class LevelFailWnd : MonoBehaviour 
{

    // Call this function to Show levels list
    public void LevelListClicked()
    {
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLevelSelectWnd();
        }
    }

    // Call this function to restart level
    public void RestartPressed()
    {
        if (LevelsCtrl.Instance)
        {
            LevelsCtrl.Instance.RestartLevel();
        }

        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }
    }

}
