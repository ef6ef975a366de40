/*
 * Level-won window that shows the current level's rating as three stars. On each enable it asks
 * LevelsCtrl for the star count, and SetStars turns that count into on/off flags. SetupStars then
 * activates each star's "on" object and deactivates its "off" partner, so one of each assigned
 * pair is visible. The level-list button plays a click and opens the level select window.
 */
using UnityEngine;

public class GameWinWnd : MonoBehaviour {

    public GameObject Star_1_on;
    public GameObject Star_2_on;
    public GameObject Star_3_on;

    public GameObject Star_1_off;
    public GameObject Star_2_off;
    public GameObject Star_3_off;

    private void SetStars(int count)
    {
        Debug.Log("LevelWinWnd SetStars = " + count);
        // Only counts 0 to 3 match a branch, and any other value leaves the stars as they were.
        // For example, 2 gives on, on, off.
        if (count == 0)
        {
            SetupStars(false, false, false);
        }

        if (count == 1)
        {
            SetupStars(true, false, false);
        }

        if (count == 2)
        {
            SetupStars(true, true, false);
        }

        if (count == 3)
        {
            SetupStars(true, true, true);
        }
    }

    /// <summary>
    /// Each missing star object is logged and skipped, and the others are still set.
    /// </summary>
    private void SetupStars(bool one, bool two, bool three)
    {
        if (Star_1_on)
        {
            Star_1_on.SetActive(one);
        }
        else
        {
            Debug.LogError("Star_1_on == null");
        }

        if (Star_2_on)
        {
            Star_2_on.SetActive(two);
        }
        else
        {
            Debug.LogError("Star_2_on == null");
        }

        if (Star_3_on)
        {
            Star_3_on.SetActive(three);
        }
        else
        {
            Debug.LogError("Star_3_on == null");
        }

        if (Star_1_off)
        {
            Star_1_off.SetActive(!one);
        }
        else
        {
            Debug.LogError("Star_1_off == null");
        }

        if (Star_2_off)
        {
            Star_2_off.SetActive(!two);
        }
        else
        {
            Debug.LogError("Star_2_off == null");
        }

        if (Star_3_off)
        {
            Star_3_off.SetActive(!three);
        }
        else
        {
            Debug.LogError("Star_3_off == null");
        }
    }

    public void ClickedLevelList()
    {
        if (SndCtrl.Instance)
        {
            SndCtrl.Instance.ButtonClick();
        }

        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowLevelSelectWnd();
        }
    }

    void OnEnable()
    {
        if (LevelsCtrl.Instance)
        {
            SetStars(LevelsCtrl.Instance.GetStarsCurrentLevel());
        }
    }
}
