using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void FinishingLevel0SavesStarsAndUnlocksLevel1()
    {
        string status = Do(Level0Flight);

        Assert.StartsWith("[LevelWinWnd] level 0", status);
        Assert.Contains("stars 3", status);
        Assert.False(GameData.Instance.GetLevelSetup(1).IsLocked);
        Assert.Equal(3, GameData.Instance.GetLevelSetup(0).FinishedStars);
        Assert.Contains("<FinishedStars>3</FinishedStars>", PlayerPrefs.GetString("PlayerData"));
        Assert.False(SndCtrl.Instance.EngineSnd.isPlaying);
    }
}
