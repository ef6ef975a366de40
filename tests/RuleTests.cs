/*
 * Checks the smaller rules behind the features: star counts, level locking and bounds, restart
 * counts, joystick and tilt ranges, crash conditions, saved progress and level reset. Each test
 * starts from the fresh scene of GameTest and mostly calls singletons directly or issues short
 * command lines rather than whole flights.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    const string Start0 = "click ControlsWnd ClickedButtonCtrl";
    static readonly string[] Restart = { "click GamePlayWnd PressedMenu", "click PauseWnd ClickedRestart" };

    /// <summary>
    /// Counts how often the object it is added to gets enabled, so showings of the loading window
    /// can be counted.
    /// </summary>
    class ShownCount : MonoBehaviour
    {
        public int Count;

        void OnEnable()
        {
            Count++;
        }
    }

    [Fact]
    public void StarsDropWithoutWaypointsAndAgainWithoutTime()
    {
        Do(Start0);
        // Finishing with no waypoints passed gives 2 stars.
        LevelsCtrl.Instance.FinishZoneChecked();
        Assert.Contains("stars 2", Player.Status());

        // Waiting 91 seconds outlasts the 90-second timer, so finishing now gives 1 star.
        Do("click LevelWinWnd ClickedLevelList", "click LevelItem1 OnClick", "wait 91");
        LevelsCtrl.Instance.FinishZoneChecked();
        Assert.Contains("stars 1", Player.Status());
    }

    [Fact]
    public void LastUnlockedLevelIsTheHighestUnlockedOne()
    {
        // With only level 1 open, it carries the '<' mark.
        Assert.Contains("levels 1:0*< 2:locked 3:locked", Do(Start0, Restart[0], "click PauseWnd ClickedLevelList"));

        GameData.Instance.UnlockLevel(2);
        Assert.Equal(2, GameData.Instance.GetLastUnlockedLevel());
        // Unlocking a lower level later keeps the highest unlocked one as the last.
        GameData.Instance.UnlockLevel(1);
        Assert.Equal(2, GameData.Instance.GetLastUnlockedLevel());
    }

    [Fact]
    public void AnIndexPastTheLastLevelIsRefused()
    {
        Do(Start0);
        // With three levels, index 3 is past the end and leaves level 0 playing.
        LevelsCtrl.Instance.Play(3);

        Assert.Equal(0, LevelsCtrl.Instance.GetCurrentLevelNum());
        Assert.True(Find("Level1").activeSelf);
        Assert.True(AirBusCtrl.Instance);
    }

    [Fact]
    public void EveryThirdRestartInARowShowsLoadingAndAnInterstitial()
    {
        ShownCount loading = Find("LoadingWnd").AddComponent<ShownCount>();
        Do(Start0);
        Do(Restart);
        Do(Restart);
        // One showing comes before the third restart; the third adds one, together with a second
        // interstitial, and the fourth adds none.
        Assert.Equal(1, loading.Count);

        Do(Restart);
        Assert.Equal(2, loading.Count);
        Assert.Equal(2, AdMob_Manager.Instance.Shown.Count(ad => ad == "interstitial"));

        Do(Restart);
        Assert.Equal(2, loading.Count);
    }

    [Fact]
    public void JoystickAxesFollowThePivotWithinItsBox()
    {
        // A pivot at 50, -25 gives axes 0.5 and -0.25, and the plane's up-down value follows the y
        // axis.
        Do(Start0, "stick 50 -25", "wait 0.04");
        JoyStickCtrl stick = JoyStickCtrl.Instance;
        Assert.Equal(0.5f, stick.GetXaxis());
        Assert.Equal(-0.25f, stick.GetYaxis());
        Assert.Equal(-0.25f, AirBusCtrl.Instance.upDownVal);

        // Past the box the axes clamp to 1 and -1 and the pivot stops at 100.
        Do("stick 300 -300");
        Assert.Equal(1, stick.GetXaxis());
        Assert.Equal(-1, stick.GetYaxis());
        Assert.Equal(100, stick.Pivot.localPosition.x);

        Do("stick off", "wait 3");
        Assert.InRange(stick.GetXaxis(), 0, 0.1f);
    }

    [Fact]
    public void TiltIsCalibratedASecondAfterItsStartAndHeldWithinOne()
    {
        // The tilt read a second after choosing tilt becomes the neutral one, so up-down reads 0.
        Do("tilt 0 0 -0.5", "click ControlsWnd ClickedTiltCtrl", "tilt 0 0 -0.3", "wait 1.1");
        ScModTiltCtrl tilt = ScModTiltCtrl.Instance;
        Assert.Equal(0, tilt.GetUpdownVal(), 3);

        Do("tilt 0.5 0 -0.5", "wait 0.02");
        Assert.Equal(0.75f, tilt.GetLeftRightVal(), 3);
        Assert.Equal(0.3f, tilt.GetUpdownVal(), 3);
        Assert.Equal(0.3f, AirBusCtrl.Instance.upDownVal, 3);

        // Tilts beyond the range clamp both values to 1, and to -1 the other way.
        Do("tilt 0.8 0 -1.3");
        Assert.Equal(1, tilt.GetLeftRightVal());
        Assert.Equal(1, tilt.GetUpdownVal());

        Do("tilt -0.8 0 0.7");
        Assert.Equal(-1, tilt.GetLeftRightVal());
        Assert.Equal(-1, tilt.GetUpdownVal());
    }

    [Fact]
    public void OnlyAHitAboveSpeed2CrashesAndOnlyOnce()
    {
        // Nearly idle throttle lets the plane roll past z 1685 and touch without crashing.
        Do(Start0, "throttle 1", "wait 16.9", "throttle 0.015", "wait 22");
        Assert.True(AirBusCtrl.Instance.transform.position.z > 1685);
        Assert.True(Find("Body").activeSelf);

        Do(Restart);
        Do("throttle 1", "wait 19");
        Assert.False(Find("Body").activeSelf);
        // A second Crush after the crash leaves no extra wreck behind the restart.
        AirBusCtrl.Instance.Crush();
        Do("wait 3", "click LevelFailWnd RestartPressed");
        Assert.Null(Find("PlaneWreck(Clone)"));
    }

    [Fact]
    public void SavedProgressReplacesTheDefaultsUntilErased()
    {
        GameData.Instance.UnlockLevel(2);
        GameData.Instance.SetStars(0, 2);

        Start();
        Assert.False(GameData.Instance.GetLevelSetup(2).IsLocked);
        Assert.Equal(2, GameData.Instance.GetLevelSetup(0).FinishedStars);

        // Setting the erase flag before play discards the saved progress and overwrites it.
        Start(() => Find("GameData").GetComponent<GameData>().ClenDataSavedDataEveryStart = true);
        Assert.True(GameData.Instance.GetLevelSetup(2).IsLocked);
        Assert.Equal(0, GameData.Instance.GetLevelSetup(0).FinishedStars);
        Assert.DoesNotContain("<FinishedStars>2", PlayerPrefs.GetString("PlayerData"));
    }

    [Fact]
    public void FlyingThroughARedWaypointCountsNothing()
    {
        // Pulling up and then down makes the plane pass the waypoint that is still red, which
        // counts nothing.
        Do(Start0, "throttle 1", "wait 7", "stick 0 -50", "wait 1", "stick 0 50", "wait 1", "stick 0 0", "wait 3");

        Assert.True(AirBusCtrl.Instance.transform.position.z > 1000);
        Assert.Equal("0 / 3", Text("WaypointLabel"));
    }

    [Fact]
    public void ALevelReplayedFromTheListStartsAfresh()
    {
        Do(Level0Flight);
        // Replaying from the list hides the finish zone and resets the waypoints.
        Do("click LevelWinWnd ClickedLevelList", "click LevelItem1 OnClick");

        Assert.False(Find("Level1FinishZone").activeSelf);
        Assert.Equal("0 / 3", Text("WaypointLabel"));
        Assert.False(Find("Level1").GetComponent<CurrentLevel>().IsAllWaypointsChecked());
    }
}
