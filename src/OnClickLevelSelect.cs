using UnityEngine;

/// <summary>
/// A click on a level list item plays its level, unless the level is locked.
/// </summary>
public class OnClickLevelSelect : MonoBehaviour {

    public bool isLocked;

    void OnClick()
    {
        if (isLocked)
        {
            return;
        }

        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }

        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLoadingWnd();
        }

        if (AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.ShowInterstitial();
        }

        if (LevelsCtrl.Instance)
        {
            LevelsCtrl.Instance.Play(GetComponent<LevelScrollItem>().GetLevelNum());
        }
        else
        {
            Debug.LogError("OnClickLevelSelect OnClick LevelsCtrl.Instance == null");
        }
    }
}
