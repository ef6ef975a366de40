using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each time it opens it stops the running level and shows every level's number, lock and stars,
/// marking the last unlocked one.
/// </summary>
public class LevelSelectWnd : MonoBehaviour {

    public List<LevelScrollItem> Items;

    void RefreshItems()
    {
        if (!GameData.Instance)
        {
            Debug.LogError("LevelSelectWnd RefreshItems GameData.Instance == null");
            return;
        }

        int lastUnlocked = GameData.Instance.GetLastUnlockedLevel();

        for (int i = 0; i < GameData.Instance.GetLevelsCount() && i < Items.Count; i++)
        {
            OneLevel level = GameData.Instance.GetLevelSetup(i);
            Items[i].Setup(i, level.IsLocked, level.FinishedStars);
            Items[i].SetEnableSelectSprite(i == lastUnlocked);
        }
    }

    void OnEnable()
    {
        if (LevelsCtrl.Instance)
        {
            LevelsCtrl.Instance.StopAll();
        }
        else
        {
            Debug.LogError("LevelSelectWnd OnEnable LevelsCtrl.Instance == null");
        }

        RefreshItems();
    }
}
