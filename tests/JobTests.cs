/*
 * Drives the game through player commands (clicks, waits, throttle, stick and key input) via
 * GameTest.Do, then checks the scene objects, label texts, saved PlayerPrefs, sound sources and
 * recorded ad and analytics calls that each feature should leave behind. Each test begins with the
 * fresh scene and PlayerPrefs set up by GameTest's constructor. Several replay all or part of
 * Level0Flight, the scripted flight read from level0.txt, which ends in level 0's finish zone with
 * every waypoint passed. The same flight, without its first line, is reused for the later levels.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game, from choosing the controls to the ads.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Picks button controls on the first window, which also starts level 0; tests use it wherever
    /// the control choice itself isn't what is checked.
    /// </summary>
    const string Start0 = "click ControlsWnd ClickedButtonCtrl";

    [Fact]
    public void ChoosingTiltSavesItAndPlaysLevel0()
    {
        // Do returns the status of its last line, which opens with the active window in brackets
        // and then the level, so this one click both stores the choice and enters play.
        string status = Do("click ControlsWnd ClickedTiltCtrl");

        Assert.StartsWith("[GamePlayWnd] level 0", status);
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Assert.True(ScModTiltCtrl.Instance.IsTilt());
        // The interstitial is the first ad recorded, ahead of the banner that comes with the level
        // load.
        Assert.Equal("interstitial", AdMob_Manager.Instance.Shown[0]);
    }

    [Fact]
    public void LoadingALevelShowsItAloneWithItsFirstWaypointGreen()
    {
        // Level numbers in status and analytics count from 0 while scene objects count from 1, so
        // level 0 is Level1; one second of play ticks the 90-second timer to 89.
        Do(Start0, "wait 1");

        Assert.True(Find("Level1").activeSelf);
        Assert.False(Find("Level2").activeSelf || Find("Level3").activeSelf);
        Assert.True(Find("Level1Waypoint1").GetComponent<WaypointSwitcher>().GreenObj.activeSelf);
        Assert.True(Find("Level1Waypoint2").GetComponent<WaypointSwitcher>().RedObj.activeSelf);
        Assert.Equal(0, Find("Plane(Clone)").transform.position.x);
        Assert.Equal("89", Text("TimerLabel"));
        Assert.Contains("banner", AdMob_Manager.Instance.Shown);
        Assert.Contains("Load level | 0 |  | 0", GoogleAnalytics.Instance.Events);
    }

    [Fact]
    public void ThrottleAndKeysFlyThePlaneOnlyAboveSpeed20()
    {
        // At standstill with zero throttle, holding the down arrow for a second leaves the pitch
        // unchanged at 0.
        Do(Start0, "key DownArrow down", "wait 1");
        Assert.Equal(0, AirBusCtrl.Instance.transform.eulerAngles.x);

        Do("throttle 1", "wait 4");

        AirBusCtrl air = AirBusCtrl.Instance;
        Assert.True(air.IsOnAir());
        Assert.True(float.Parse(Text("AltLabel")) > 5);
        // At full throttle the engine pitch is 1.2, against 1.0 at half throttle just after the
        // start, as the sound test shows.
        Assert.Equal(1.2f, SndCtrl.Instance.EngineSnd.pitch, 3);
        Assert.True(air.TrailLeft.enabled && air.TrailRight.enabled);
        Assert.True(SpeedMeter.Instance.CurrentPercent > 80);
    }

    [Fact]
    public void PassingGreenWaypointsCountsThemAndOpensTheFinishZone()
    {
        // The first nine lines of the flight pass the first waypoint, after which the navigator
        // aims at the second.
        Do(Level0Flight.Take(9).ToArray());
        Assert.Equal("1 / 3", Text("WaypointLabel"));
        Assert.Same(Find("Level1Waypoint2"), NavigatorRotator.Instance.TargetTo);
        // Kept to show the radar aim moves once the target switches to the finish zone.
        Vector3 aim = Find("RadarAim").transform.localPosition;

        // The next five lines pass the remaining two waypoints.
        Do(Level0Flight.Skip(9).Take(5).ToArray());

        Assert.Equal("3 / 3", Text("WaypointLabel"));
        Assert.True(Find("Level1FinishZone").activeSelf);
        Assert.Same(Find("Level1FinishZone"), NavigatorRotator.Instance.TargetTo);
        Assert.NotEqual(aim.y, Find("RadarAim").transform.localPosition.y);
    }

    [Fact]
    public void RunwayTriggersSetTheGroundAndWheelZonesMoveTheWheels()
    {
        Do(Start0);
        // Right after the start the plane sits on the runway, so it counts as on the ground.
        Assert.False(AirBusCtrl.Instance.IsOnAir());

        // Three seconds of full throttle, then the stick at -50 on its y axis, lifts the plane
        // off; the wheels are hidden once airborne.
        Do("throttle 1", "wait 3", "stick 0 -50", "wait 6");
        Assert.True(AirBusCtrl.Instance.IsOnAir());
        Assert.False(Find("WheelsLeft").activeSelf);

        // The debug window's button brings the wheels back regardless of height.
        Do("click DebugWnd ClickedShowWheels");
        Assert.True(Find("WheelsLeft").activeSelf);
    }

    [Fact]
    public void StoppingInTheFinishZoneSavesStarsAndUnlocksTheNextLevel()
    {
        string status = Do(Level0Flight);

        Assert.StartsWith("[LevelWinWnd] level 0", status);
        Assert.Contains("stars 3", status);
        Assert.False(GameData.Instance.GetLevelSetup(1).IsLocked);
        Assert.Equal(3, GameData.Instance.GetLevelSetup(0).FinishedStars);
        // Progress is saved as XML under the PlayerData key, so the stars can be read straight
        // from the stored string.
        Assert.Contains("<FinishedStars>3</FinishedStars>", PlayerPrefs.GetString("PlayerData"));
        Assert.False(SndCtrl.Instance.EngineSnd.isPlaying);
    }

    [Fact]
    public void NextLevelPlaysEachLevelAndTheLastWinsTheGame()
    {
        Do(Level0Flight);
        // Level 1 is the object Level2, shown by the next-level button.
        Assert.StartsWith("[GamePlayWnd] level 1", Do("click LevelWinWnd ClickedNextLevel"));
        Assert.True(Find("Level2").activeSelf);

        // The same flight without its first line wins levels 1 and 2 as well.
        Do(Level0Flight.Skip(1).ToArray());
        Do("click LevelWinWnd ClickedNextLevel");
        string status = Do(Level0Flight.Skip(1).ToArray());

        // After the last level the game-win window replaces the level-win window.
        Assert.StartsWith("[GameWinWnd] level 2", status);
        Assert.Contains("stars 3", status);
    }

    [Fact]
    public void HittingTheHangarCrashesThePlaneAndFailsTheLevel()
    {
        // At full throttle with no steering the plane runs straight on and crashes within 19
        // seconds.
        string status = Do(Start0, "throttle 1", "wait 19");

        Assert.Contains("view CrashCamPos", status);
        Assert.False(Find("Body").activeSelf);
        // The wreck is spawned at the plane, so both stay within 10 units.
        Assert.True(Vector3.Distance(Find("PlaneWreck(Clone)").transform.position, Find("Plane(Clone)").transform.position) < 10);
        // The fail window appears only after a further three seconds.
        Assert.StartsWith("[LevelFailWnd]", Do("wait 3"));

        Assert.StartsWith("[GamePlayWnd] level 0", Do("click LevelFailWnd RestartPressed"));
        // Restarting removes the wreck; the second run crashes the same way before opening the
        // level list.
        Assert.Null(Find("PlaneWreck(Clone)"));
        Do("throttle 1", "wait 22");
        Assert.StartsWith("[LevelSelectWnd]", Do("click LevelFailWnd LevelListClicked"));
    }

    [Fact]
    public void LevelListShowsLocksAndStarsAndPlaysOnlyUnlockedLevels()
    {
        Do(Level0Flight);
        // The list shows each level from 1 with its stars, marks the last unlocked one with '<',
        // and says locked for the rest; here level 2 is newly unlocked with 0 stars.
        Assert.Contains("levels 1:3* 2:0*< 3:locked", Do("click LevelWinWnd ClickedLevelList"));

        // Clicking a locked level leaves the list open instead of playing.
        Assert.StartsWith("[LevelSelectWnd]", Do("click LevelItem3 OnClick"));
        Assert.StartsWith("[GamePlayWnd] level 1", Do("click LevelItem2 OnClick"));
    }

    [Fact]
    public void PauseHoldsTheGameAndSwitchesControls()
    {
        Do(Start0, "throttle 1", "wait 3");
        float speed = AirBusCtrl.Instance.GetSpeed();
        string timer = Text("TimerLabel");

        Do("click GamePlayWnd PressedMenu", "wait 2");
        // While paused neither speed nor timer moves over two seconds.
        Assert.Equal(speed, AirBusCtrl.Instance.GetSpeed());
        Assert.Equal(timer, Text("TimerLabel"));
        Assert.True(CameraPlayerCtrl.Instance.blurEffect.enabled);

        // Switching to tilt in the pause window swaps the joystick hint for the tilt hints at
        // once.
        Do("click PauseWnd ClickedTiltCtrl");
        Assert.True(Find("AcceleratorUpHint").activeSelf);
        Assert.False(Find("JoystickHint").activeSelf);

        Do("click PauseWnd ClickedResume", "wait 1");
        Assert.NotEqual(timer, Text("TimerLabel"));
        Assert.False(CameraPlayerCtrl.Instance.blurEffect.enabled);
        Assert.False(Find("Joystick").activeSelf);

        // Restarting from the pause window resets the speed to 0.0 in the status.
        Assert.StartsWith("[GamePlayWnd] level 0 | speed 0.0", Do("click GamePlayWnd PressedMenu", "click PauseWnd ClickedRestart"));
        Assert.StartsWith("[LevelSelectWnd]", Do("click GamePlayWnd PressedMenu", "click PauseWnd ClickedLevelList"));
    }

    [Fact]
    public void CameraViewCyclesThroughViewPointsAndTheCabin()
    {
        Do(Start0);
        // The cycle runs through four views and returns to ViewSide; the cabin texture is shown
        // only in the cabin view.
        string[] views = { "ViewSide", "ViewHigh", "cabin", "ViewBehind", "ViewSide" };
        foreach (string view in views)
        {
            Assert.EndsWith("view " + view, Do("click GamePlayWnd ChangeCameraView"));
            Assert.Equal(view == "cabin", Find("CabineTexture").activeSelf);
        }
        // ResetCam on the plane returns to ViewBehind from any view.
        Assert.EndsWith("view ViewBehind", Do("click Plane(Clone) ResetCam"));
    }

    [Fact]
    public void TutorialFollowsLevel0AndStopsOnOtherLevels()
    {
        // Each status carries a hints field; this extracts it after every flight line, so hints[i]
        // is the hint after line i.
        string[] hints = Level0Flight.Select(line => Do(line).Split(" | hints ")[1].Split(" | ")[0]).ToArray();

        Assert.Equal("SpeedUp", hints[0]);
        Assert.Equal("Joystick", hints[2]);
        Assert.Equal("WayPoint", hints[8]);
        Assert.Equal("SlowDown", hints[13]);
        Assert.Equal("SpeedDown", hints[19]);
        // Once the level is won no hint is left.
        Assert.Equal("", hints[21]);

        Do("click LevelWinWnd ClickedNextLevel", "throttle 1");
        // On level 1 no hint appears even after throttling up.
        Assert.Contains("| hints  |", Do("wait 3"));
    }

    [Fact]
    public void LevelTimerCountsDownToItsEnd()
    {
        Do(Start0, "wait 1");
        Assert.Equal("89", Text("TimerLabel"));
        Do("wait 1");
        Assert.Equal("88", Text("TimerLabel"));
        Assert.False(LevelTimerCtrl.Instance.IsTimerEnded());

        // 1 + 1 + 88 seconds use up the whole 90, leaving 0 and the timer ended.
        Do("wait 88");

        Assert.Equal("0", Text("TimerLabel"));
        Assert.True(LevelTimerCtrl.Instance.IsTimerEnded());
    }

    [Fact]
    public void ProgressControlsAndPlaneAreReadAtTheNextStart()
    {
        Do(Level0Flight);
        // SetCurrentPlain 1 chooses the second plane, whose skin texture is SkinBlue.
        Do("click GameData SetCurrentPlain 1", "click LevelWinWnd ClickedLevelList");
        Do("click LevelItem1 OnClick", "click GamePlayWnd PressedMenu", "click PauseWnd ClickedTiltCtrl");

        // Start rebuilds the scene but keeps PlayerPrefs, so everything below must come from the
        // saved values.
        Start();

        Assert.False(GameData.Instance.GetLevelSetup(1).IsLocked);
        Assert.Equal(3, GameData.Instance.GetLevelSetup(0).FinishedStars);
        Assert.Equal(1, GameData.Instance.GetLastUnlockedLevel());
        Assert.Equal(3, GameData.Instance.GetLevelsCount());
        Assert.True(ScModTiltCtrl.Instance.IsTilt());
        // After the rebuild the controls click is still needed to start play, and a short wait
        // lets the skin be applied.
        Do(Start0, "wait 0.1");
        Assert.Equal("SkinBlue", AirBusCtrl.Instance.GetComponent<AirBusSkin>().MaterialToChange.mainTexture.name);
    }

    [Fact]
    public void SoundsFollowClicksEngineWheelsAndCrash()
    {
        Do(Start0, "throttle 0.5", "wait 0.1");
        SndCtrl snd = SndCtrl.Instance;
        Assert.True(snd.ButtonClickSnd.isPlaying);
        Assert.True(snd.WheelsContactSnd.isPlaying);
        Assert.True(snd.EngineSnd.isPlaying);
        // At half throttle the engine pitch stays at 1.0.
        Assert.Equal(1.0f, snd.EngineSnd.pitch, 3);

        Do("click DebugWnd ClicedHideWheels");
        Assert.True(snd.WheelsCloseSnd.isPlaying);

        // Crush is called directly to check the crash and engine sounds without flying into
        // anything.
        AirBusCtrl.Instance.Crush();
        Assert.True(snd.PlayerCrushSnd.isPlaying);
        Assert.False(snd.EngineSnd.isPlaying);
    }

    [Fact]
    public void EffectsRunTheirTimersAndFollowTheirTargets()
    {
        Do(Start0, "throttle 1", "wait 2");
        Assert.False(Find("TerminalGround").GetComponent<MeshRenderer>().enabled);
        Transform map = Find("MapCamera").transform;
        // The map camera keeps the plane's height and sits 10 units behind it along z.
        Assert.Equal(AirBusCtrl.Instance.transform.position.y, map.position.y, 1);
        Assert.Equal(AirBusCtrl.Instance.transform.position.z - 10, map.position.z, 1);

        // Three waypoint checks complete level 0 and show its finish zone, whose texture then
        // scrolls.
        for (int i = 0; i < 3; i++)
            LevelsCtrl.Instance.CurrentLevelWaypointChecked();
        Do("wait 1");
        Renderer finish = Find("Level1FinishZone").GetComponent<MeshRenderer>();
        Assert.Equal("FinishTexture", finish.material.mainTexture.name);
        Assert.NotEqual(0, finish.material.GetTextureOffset("_MainTex").y);

        AirBusCtrl.Instance.Crush();
        Do("wait 1");
        Assert.True(Find("Explosion(Clone)").activeSelf);
        // The wreck's constant force is still on after one second and off after two and a half.
        Assert.True(Find("PlaneWreck(Clone)").GetComponent<ConstantForce>().enabled);
        Do("wait 1.5");
        Assert.False(Find("PlaneWreck(Clone)").GetComponent<ConstantForce>().enabled);
        Do("wait 2");
        // The explosion is hidden again within four and a half seconds of the crash.
        Assert.False(Find("Explosion(Clone)").activeSelf);
    }

    [Fact]
    public void AnalyticsAndAdsFollowLoadRestartFinishAndClicks()
    {
        StringWriter console = new StringWriter();
        // Console errors are captured here, since the base constructor discards them.
        System.Console.SetError(console);

        Do(Start0, "click GamePlayWnd PressedMenu", "click PauseWnd ClickedRestart");
        LevelsCtrl.Instance.FinishZoneChecked();

        // The restart logs its own event, then a second level load, before the pause button's
        // click; the finish logs LevelFinished.
        Assert.Equal(new[] { "Load level | 0 |  | 0", "ControlsWnd | ClickedButtonCtrl |  | 0", "GamePlayWnd | PressedMenu |  | 0",
            "Restart level | 0 |  | 0", "Load level | 0 |  | 0", "PauseWnd | ClickedRestart |  | 0", "LevelFinished | 0 |  | 0" }, GoogleAnalytics.Instance.Events);
        Assert.Contains("put here G analitics LevelsCtrl LoadLevel = 0", console.ToString());
        // Each level load adds a banner after the one interstitial from the control choice.
        Assert.Equal(new[] { "interstitial", "banner", "banner" }, AdMob_Manager.Instance.Shown);
    }
}
