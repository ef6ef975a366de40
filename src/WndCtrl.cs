using UnityEngine;

/// <summary>
/// Shows one window at a time. The window open at the start is the one the scene has on.
/// </summary>
public class WndCtrl : MonoBehaviour {

    public static WndCtrl Instance;
    public GameObject ControlsWnd;
    public GameObject LoadingWnd;
    public GameObject GamePlayWnd;
    public GameObject PauseWnd;
    public GameObject LevelWinWnd;
    public GameObject GameWinWnd;
    public GameObject LevelFailWnd;
    public GameObject LevelSelectWnd;

    public void ShowLoadingWnd()
    {
        ShowWnd(LoadingWnd);
    }

    public void ShowGamePlayWnd()
    {
        ShowWnd(GamePlayWnd);
    }

    public void ShowPauseWnd()
    {
        ShowWnd(PauseWnd);
    }

    public void ShowLevelWinWnd()
    {
        ShowWnd(LevelWinWnd);
    }

    public void ShowGameWinWnd()
    {
        ShowWnd(GameWinWnd);
    }

    public void ShowLevelFailWnd()
    {
        ShowWnd(LevelFailWnd);
    }

    public void ShowLevelSelectWnd()
    {
        ShowWnd(LevelSelectWnd);
    }

    /// <summary>
    /// The others are hidden first, so a closing window is done before the new one opens.
    /// </summary>
    void ShowWnd(GameObject wnd)
    {
        if (!wnd)
        {
            Debug.LogError("WndCtrl ShowWnd : window == null");
            return;
        }

        GameObject[] all = { ControlsWnd, LoadingWnd, GamePlayWnd, PauseWnd, LevelWinWnd, GameWinWnd, LevelFailWnd, LevelSelectWnd };
        foreach (GameObject other in all)
        {
            if (other && other != wnd)
            {
                other.SetActive(false);
            }
        }

        wnd.SetActive(true);
    }

    void Awake()
    {
        Instance = this;
    }
}
