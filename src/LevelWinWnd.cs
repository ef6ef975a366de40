using UnityEngine;

/// <summary>
/// Shows the stars as GameWinWnd does, with a button for the next level.
/// </summary>
public class LevelWinWnd : GameWinWnd {

    public void ClickedNextLevel()
    {
        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }

        if (LevelsCtrl.Instance)
        {
            LevelsCtrl.Instance.LoadNextLevel();
        }
        else
        {
            Debug.LogError("LevelWinWnd ClickedNextLevel LevelsCtrl.Instance == null");
        }
    }
}
