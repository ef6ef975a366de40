/*
 * Build creates every object of the game's world in one pass: the level data and three level
 * objects, a UI root holding the windows, the plane with its cameras, and the sound, input, ad and
 * analytics objects. Each object comes from New, which names it, parents it and places it relative
 * to its parent. Box, Zone and Label add parts, while Level, Plane, GamePlay, Stars and
 * LevelSelect build the larger groups. The names are fixed because Player looks up windows, labels
 * and star objects by name. The levels and every window but ControlsWnd are left inactive.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;

/// <summary>
/// Builds the game's scene as Unity would load it: every script placed where its callers expect
/// it, its fields set as the inspector would, debug flags off as in a release build. Textures and
/// materials are blank placeholders.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        Host.NewScene();

        // Only the first of the three levels starts unlocked; the third allows 120 seconds and the
        // others 90. The count of this list, 3, also sets how many items LevelSelect builds.
        GameData gameData = New("GameData").AddComponent<GameData>();
        gameData.Levels = new List<OneLevel>
        {
            new OneLevel { IsLocked = false, SecondsForPass = 90 },
            new OneLevel { IsLocked = true, SecondsForPass = 90 },
            new OneLevel { IsLocked = true, SecondsForPass = 120 },
        };

        LevelsCtrl levelsCtrl = New("LevelsCtrl").AddComponent<LevelsCtrl>();
        levelsCtrl.IS_DEBUG = false;
        // There is one level object per entry of gameData.Levels, in the same order. Each number
        // passed to Level is the z of a waypoint, so Level1 and Level2 get three waypoints and
        // Level3 gets four. The last waypoint of each is at z 1200, short of the finish zone,
        // which starts at z 1425.
        levelsCtrl.LevelSceneObjs = new List<GameObject>
        {
            Level("Level1", 600, 900, 1200),
            Level("Level2", 700, 950, 1200),
            Level("Level3", 600, 800, 1000, 1200),
        };

        // The UI sits 5000 units below the runway and is scaled by 0.002. A window child at local
        // x -300, like the joystick, therefore lands 0.6 world units left of the root, and the UI
        // colliders stay well apart from the level's colliders.
        GameObject ui = New("UIRoot", null, new Vector3(0, -5000, 0));
        ui.transform.localScale = new Vector3(0.002f, 0.002f, 0.002f);
        WndCtrl wnd = New("WndCtrl").AddComponent<WndCtrl>();
        wnd.ControlsWnd = New("ControlsWnd", ui);
        wnd.ControlsWnd.AddComponent<ControlsWnd>();
        wnd.LoadingWnd = New("LoadingWnd", ui);
        wnd.GamePlayWnd = GamePlay(ui);
        wnd.PauseWnd = New("PauseWnd", ui);
        wnd.PauseWnd.AddComponent<PauseWnd>();
        wnd.LevelWinWnd = New("LevelWinWnd", ui);
        // LevelWinWnd derives from GameWinWnd, so both fill the same inherited Star_ fields
        // through Stars. Their star objects are named after the window, such as
        // LevelWinWndStar1On, which is the name Player.Status counts.
        Stars(wnd.LevelWinWnd.AddComponent<LevelWinWnd>(), wnd.LevelWinWnd);
        wnd.GameWinWnd = New("GameWinWnd", ui);
        Stars(wnd.GameWinWnd.AddComponent<GameWinWnd>(), wnd.GameWinWnd);
        wnd.LevelFailWnd = New("LevelFailWnd", ui);
        wnd.LevelFailWnd.AddComponent<LevelFailWnd>();
        // Passing the level count keeps the list items in step with gameData.Levels: three levels
        // give LevelItem1 to LevelItem3.
        wnd.LevelSelectWnd = LevelSelect(ui, gameData.Levels.Count);
        // ControlsWnd is the one window missing from this loop, so it is the only window active
        // after Build and the one WndCtrl starts from.
        foreach (GameObject w in new[] { wnd.LoadingWnd, wnd.GamePlayWnd, wnd.PauseWnd, wnd.LevelWinWnd, wnd.GameWinWnd, wnd.LevelFailWnd, wnd.LevelSelectWnd })
            w.SetActive(false);

        PlayerSpawner spawner = New("PlayerSpawner").AddComponent<PlayerSpawner>();
        spawner.PlayerObj = Plane();
        spawner.CrushedObj = Host.Prefab(New("PlaneWreck"));
        spawner.CrushedObj.AddComponent<MeshRenderer>();
        // The wreck gets drag 1 and a constant force of (0, 5, 10), pushing up and forward along
        // z. DisableForceAfterTime is handed that same force together with Sec 2.
        Rigidbody wreckBody = spawner.CrushedObj.AddComponent<Rigidbody>();
        wreckBody.drag = 1;
        ConstantForce wreckForce = spawner.CrushedObj.AddComponent<ConstantForce>();
        wreckForce.force = new Vector3(0, 5, 10);
        DisableForceAfterTime stopForce = spawner.CrushedObj.AddComponent<DisableForceAfterTime>();
        stopForce.Sec = 2;
        stopForce.ForceObjs = new List<ConstantForce> { wreckForce };

        GameObject explosion = Host.Prefab(New("Explosion"));
        explosion.AddComponent<DisableMeAfterSec>();
        // PlayerExplosion keeps the transform of the explosion object, not the object itself.
        New("PlayerExplosion").AddComponent<PlayerExplosion>().ExplosionPrefab = explosion.transform;

        SndCtrl snd = New("SndCtrl").AddComponent<SndCtrl>();
        snd.ButtonClickSnd = New("ButtonClickSnd", snd.gameObject).AddComponent<AudioSource>();
        snd.PlayerCrushSnd = New("PlayerCrushSnd", snd.gameObject).AddComponent<AudioSource>();
        snd.EngineSnd = New("EngineSnd", snd.gameObject).AddComponent<AudioSource>();
        snd.WheelsContactSnd = New("WheelsContactSnd", snd.gameObject).AddComponent<AudioSource>();
        snd.WheelsCloseSnd = New("WheelsCloseSnd", snd.gameObject).AddComponent<AudioSource>();

        // The remaining controllers get no fields set, apart from clearing the debug flag of
        // AnaliticsBtnClicks.
        New("CurrentSkinPlayer").AddComponent<CurrentSkinPlayer>();
        New("ScModTiltCtrl").AddComponent<ScModTiltCtrl>();
        New("MyAirInput").AddComponent<MyAirInput>();
        New("AnaliticsGame").AddComponent<AnaliticsGame>();
        New("AnaliticsBtnClicks").AddComponent<AnaliticsBtnClicks>().IS_DEBUG = false;
        New("AdMob_Manager").AddComponent<AdMob_Manager>();
        New("GoogleAnalytics").AddComponent<GoogleAnalytics>();
    }

    /// <summary>
    /// The parent is set before localPosition, so pos is measured from the parent. With no parent,
    /// pos is a world position, and the default pos puts the object at the origin.
    /// </summary>
    static GameObject New(string name, GameObject parent = null, Vector3 pos = default(Vector3))
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = pos;
        return go;
    }

    /// <summary>
    /// center and size are in the object's local space, so they scale with it; isTrigger chooses
    /// between a trigger volume and a solid collider.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool isTrigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>Trigger volumes are hidden at the start, as MeshRendererDisable does.</summary>
    static GameObject Zone(string name, GameObject level, string tag, Vector3 center, Vector3 size)
    {
        // Each zone is a child of its level, so it is inactive in the hierarchy whenever its level
        // is.
        GameObject zone = New(name, level);
        zone.tag = tag;
        Box(zone, center, size, true);
        zone.AddComponent<MeshRenderer>();
        zone.AddComponent<MeshRendererDisable>();
        return zone;
    }

    /// <summary>A runway along z from -100 to 1900 with its top at 0, waypoints above it, the
    /// finish zone near its end and a hangar past it.</summary>
    static GameObject Level(string name, params float[] waypointZ)
    {
        GameObject level = New(name);
        CurrentLevel current = level.AddComponent<CurrentLevel>();
        current.ISDEBUG = false;
        // The start point is 1 unit above the runway top, at z 0.
        current.PlayerStartpos = New("StartPoint", level, new Vector3(0, 1, 0)).transform;
        // A center y of -0.5 with height 1 puts the top face at y 0, and width 80 spans x -40 to
        // 40. This is the runway's only solid ground collider.
        Box(New("Runway", level), new Vector3(0, -0.5f, 900), new Vector3(80, 1, 2000), false);
        // TerminalGround covers the runway's full footprint from y 0 to 3, and WheelsZone covers
        // it from y 0 to 15. Both are triggers, and only TerminalGround carries a tag of its own.
        Zone("TerminalGround", level, "TerminalGround", new Vector3(0, 1.5f, 900), new Vector3(80, 3, 2000));
        Zone("WheelsZone", level, "Untagged", new Vector3(0, 7.5f, 900), new Vector3(80, 15, 2000)).AddComponent<TriggerShowWhills>();
        // The hangar's solid box, tagged GroundCrash, spans z 1690 to 1710 and y 0 to 40 across
        // the runway's full width. It therefore stands beyond the finish zone's far edge at z
        // 1575.
        GameObject hangar = New("Hangar", level, new Vector3(0, 20, 1700));
        hangar.tag = "GroundCrash";
        Box(hangar, Vector3.zero, new Vector3(80, 40, 20), false);

        current.WayPointList = new List<GameObject>();
        for (int i = 0; i < waypointZ.Length; i++)
        {
            // Waypoints are named after the level and counted from 1, so the fourth of Level3 is
            // Level3Waypoint4; all of them hang at y 30.
            GameObject point = New(name + "Waypoint" + (i + 1), level, new Vector3(0, 30, waypointZ[i]));
            WaypointSwitcher switcher = point.AddComponent<WaypointSwitcher>();
            switcher.GreenObj = New("Green", point);
            // The green trigger spans x -30 to 30 and y 10 to 50 around the waypoint. Only the
            // green object carries a collider and the listener; the red object has neither, and
            // WaypointSwitcher turns green off whenever it turns red on.
            Box(switcher.GreenObj, Vector3.zero, new Vector3(60, 40, 10), true);
            switcher.GreenObj.AddComponent<WayPointTrigerListener>();
            switcher.RedObj = New("Red", point);
            switcher.RedObj.AddComponent<MeshRenderer>();
            // WayPointList keeps the order of waypointZ, nearest to the start first.
            current.WayPointList.Add(point);
        }

        // The finish trigger covers z 1425 to 1575 and reaches only 4 units above the runway.
        current.FinishZone = New(name + "FinishZone", level, new Vector3(0, 2, 1500));
        Box(current.FinishZone, Vector3.zero, new Vector3(80, 4, 150), true);
        FinishZoneTrigger finish = current.FinishZone.AddComponent<FinishZoneTrigger>();
        finish.ISDEBUG = false;
        MeshRenderer finishMesh = current.FinishZone.AddComponent<MeshRenderer>();
        RefreshFinishTexture finishTexture = current.FinishZone.AddComponent<RefreshFinishTexture>();
        finishTexture.texture = new Texture2D { name = "FinishTexture" };
        // RefreshFinishTexture and TileAnimation share the finish zone's one MeshRenderer.
        finishTexture.rend = finishMesh;
        current.FinishZone.AddComponent<TileAnimation>().rend = finishMesh;
        // The finish zone starts inactive inside an inactive level, so both must be switched on
        // for it to be active in the hierarchy.
        current.FinishZone.SetActive(false);

        level.SetActive(false);
        return level;
    }

    /// <summary>The plane prefab, with its cameras and the parts that AirBusCtrl moves.</summary>
    static GameObject Plane()
    {
        GameObject plane = Host.Prefab(New("Plane"));
        plane.tag = "Player";
        Rigidbody body = plane.AddComponent<Rigidbody>();
        body.drag = 1;
        // The solid box is 6 wide, 2 high and 10 long. Resting on the runway, its center would sit
        // at y 1, the height of StartPoint.
        Box(plane, Vector3.zero, new Vector3(6, 2, 10), false);

        AirBusCtrl air = plane.AddComponent<AirBusCtrl>();
        air.RigBodyAir = body;
        air.ISdebugSpeed = false;
        air.MaxVelosityRadar = 100;
        air.SpeedOnEnableTrails = 60;
        air.Body_ModelForhideOn_Crash = New("Body", plane);
        // One material is shared by the body renderer and AirBusSkin.MaterialToChange, so any
        // change made to that material shows on the body.
        Material skin = new Material { name = "PlaneSkin" };
        air.Body_ModelForhideOn_Crash.AddComponent<MeshRenderer>().sharedMaterial = skin;
        // The trails start 2 units behind the plane's center at x -10 and 10, wider than the wing
        // objects at x -6 and 6.
        air.TrailLeft = New("TrailLeft", plane, new Vector3(-10, 0, -2)).AddComponent<TrailRenderer>();
        air.TrailRight = New("TrailRight", plane, new Vector3(10, 0, -2)).AddComponent<TrailRenderer>();
        air.BackCenterWing = New("BackCenterWing", plane, new Vector3(0, 1, -5));
        air.BackLeftWing = New("BackLeftWing", plane, new Vector3(-2, 0, -5));
        air.BackRightWing = New("BackRightWing", plane, new Vector3(2, 0, -5));
        air.LeftWing = New("LeftWing", plane, new Vector3(-6, 0, 0));
        air.RightWing = New("RightWing", plane, new Vector3(6, 0, 0));
        air.WheelsPivotleft = New("WheelsLeft", plane, new Vector3(-2, -1, 0));
        air.WheelsPivotRight = New("WheelsRight", plane, new Vector3(2, -1, 0));
        air.WheelsPivotForward = New("WheelsForward", plane, new Vector3(0, -1, 4));

        AirBusSkin airSkin = plane.AddComponent<AirBusSkin>();
        airSkin.MaterialToChange = skin;
        airSkin.texures = new List<Texture> { new Texture2D { name = "SkinWhite" }, new Texture2D { name = "SkinBlue" } };
        plane.AddComponent<AirPlaneTriggerListener>();
        plane.AddComponent<CrashGroundListener>();
        plane.AddComponent<OnGroundCollListen>();

        CameraPlayerCtrl cams = plane.AddComponent<CameraPlayerCtrl>();
        // Player.View matches the main camera's position against these points in this order, with
        // CrashCamPos checked last. All of them are children of the plane, so they move with it.
        cams.cameraViewPoints = new List<Transform>
        {
            New("ViewBehind", plane, new Vector3(0, 6, -25)).transform,
            New("ViewSide", plane, new Vector3(25, 5, 0)).transform,
            New("ViewHigh", plane, new Vector3(0, 40, -60)).transform,
        };
        cams.CrashCamPos = New("CrashCamPos", plane, new Vector3(30, 20, -30)).transform;
        // The main camera starts at the plane's center. CameraLookAt moves it only after SetNewPos
        // hands it a view point, and from then on keeps it there each Update, looking at the
        // plane.
        GameObject mainCam = New("MainCamera", plane);
        cams.StandartCam = mainCam.AddComponent<Camera>();
        cams.lookatComponent = mainCam.AddComponent<CameraLookAt>();
        cams.lookatComponent.Target = plane.transform;
        cams.blurEffect = mainCam.AddComponent<BlurOptimized>();
        // The blur starts off and the cabin camera disabled, so Player.View reports a view point,
        // not cabin, until CabineCam is enabled.
        cams.blurEffect.enabled = false;
        cams.CabineCam = New("CabinCamera", plane, new Vector3(0, 1.5f, 4)).AddComponent<Camera>();
        cams.CabineCam.enabled = false;

        // The map camera sits 10 units behind the plane's center, with SmoothCamera2D aimed at the
        // plane.
        GameObject mapCam = New("MapCamera", plane, new Vector3(0, 0, -10));
        mapCam.AddComponent<Camera>();
        mapCam.AddComponent<SmoothCamera2D>().target = plane.transform;
        return plane;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return New(name, parent).AddComponent<UILabel>();
    }

    /// <summary>The gameplay window; the scripts that must outlive it being hidden sit outside
    /// it, with their labels, arrows and hints inside.</summary>
    static GameObject GamePlay(GameObject ui)
    {
        GameObject go = New("GamePlayWnd", ui);
        GamePlayWnd wnd = go.AddComponent<GamePlayWnd>();
        wnd.IS_DEBUG = false;
        wnd.CabineTexture = New("CabineTexture", go);
        wnd.CabineTexture.SetActive(false);
        // This same TimerLabel is given to LevelTimerCtrl below and read by Player.Status.
        wnd.TimerLabel = Label("TimerLabel", go);
        New("DebugWnd", go).AddComponent<DebugWnd>();

        // The 200 by 200 box is the joystick's touch area. Player's stick action sends it press
        // messages and sets JoystickPivot's local position directly.
        wnd.Joystic = New("Joystick", go, new Vector3(-300, -200, 0));
        Box(wnd.Joystic, Vector3.zero, new Vector3(200, 200, 1), false);
        wnd.Joystic.AddComponent<JoyStickCtrl>().Pivot = New("JoystickPivot", wnd.Joystic).transform;

        GameObject throttle = New("Throttle", go, new Vector3(300, -200, 0));
        // The scroll bar sits on the throttle object itself. Its value is held between 0 and 1, so
        // Player's throttle 2 becomes 1.
        throttle.AddComponent<AccelerateListener>().ScrolBarrAccelerate = throttle.AddComponent<UIScrollBar>();

        GameObject meter = New("SpeedMeter", go);
        meter.AddComponent<SpeedMeter>().ArrowPivot = New("SpeedArrow", meter);
        UILabel alt = Label("AltLabel", go);
        AltRefresh altRefresh = alt.gameObject.AddComponent<AltRefresh>();
        altRefresh.AltValue = alt;
        altRefresh.koeficend = 1;

        New("WaypointGUIrefresh").AddComponent<WaypointGUIrefresh>().Value = Label("WaypointLabel", go);
        New("LevelTimerCtrl").AddComponent<LevelTimerCtrl>().TimerLabelVal = wnd.TimerLabel;
        GameObject radar = New("Radar", go);
        // The radar aim and the navigator arrow are both children of one Radar object inside the
        // window. NavigatorDot is a child of the arrow, so it turns with it.
        New("RadarCtrl").AddComponent<RadarCtrl>().AimSprite = New("RadarAim", radar);
        NavigatorRotator navigator = New("NavigatorRotator").AddComponent<NavigatorRotator>();
        navigator.IS_DEBUG_Distance = false;
        navigator.DistanceToRadarScale = 0.01f;
        navigator.ArrowSpriteObject = New("NavigatorArrow", radar);
        navigator.SpriteChild = New("NavigatorDot", navigator.ArrowSpriteObject);

        // The hint objects sit under one Tutorial object inside the window. The six label names
        // match Player's hint list, which reports only those active in the hierarchy, so no hint
        // is reported while GamePlayWnd is hidden.
        GameObject hints = New("Tutorial", go);
        ScModTutorial tutorial = New("ScModTutorial").AddComponent<ScModTutorial>();
        tutorial.ISDEBUG = false;
        tutorial.SpeedUpObj = New("SpeedUpHint", hints);
        tutorial.SpeedUpLabel = New("SpeedUpLabel", hints);
        tutorial.JoystickObj = New("JoystickHint", hints);
        tutorial.JoystickLabel = New("JoystickLabel", hints);
        tutorial.AcceleratorUpObj = New("AcceleratorUpHint", hints);
        tutorial.AcceleratorUpLabel = New("AcceleratorUpLabel", hints);
        tutorial.WayPointLabel = New("WayPointLabel", hints);
        tutorial.SlowDownLabel = New("SlowDownLabel", hints);
        tutorial.SpeedDownLabel = New("SpeedDownLabel", hints);
        return go;
    }

    /// <summary>Sets the six star fields, Star_1_on to Star_3_off, as the inspector would.</summary>
    static void Stars(Component target, GameObject go)
    {
        // The outer loop takes on, then off, and the inner loop counts 1 to 3. For go LevelItem2,
        // state off and i 3, the object LevelItem2Star3Off goes into field Star_3_off. Fields are
        // looked up on the runtime type, so inherited public fields are found too.
        foreach (string state in new[] { "on", "off" })
            for (int i = 1; i <= 3; i++)
                target.GetType().GetField("Star_" + i + "_" + state).SetValue(target, New(go.name + "Star" + i + (state == "on" ? "On" : "Off"), go));
    }

    /// <summary>The level list, with one item per level.</summary>
    static GameObject LevelSelect(GameObject ui, int count)
    {
        GameObject go = New("LevelSelectWnd", ui);
        LevelSelectWnd wnd = go.AddComponent<LevelSelectWnd>();
        wnd.Items = new List<LevelScrollItem>();
        for (int i = 1; i <= count; i++)
        {
            // The position 200 i - 400 places three items at x -200, 0 and 200.
            GameObject itemObj = New("LevelItem" + i, go, new Vector3(200 * i - 400, 0, 0));
            LevelScrollItem item = itemObj.AddComponent<LevelScrollItem>();
            item.LevelNum = Label(itemObj.name + "Num", itemObj);
            item.LockedSprite = New(itemObj.name + "Locked", itemObj);
            item.SelectedSprite = New(itemObj.name + "Selected", itemObj);
            // Item star objects are named after the item, such as LevelItem1Star2On, which is the
            // name Player.Item counts.
            Stars(item, itemObj);
            // OnClickLevelSelect must share the object with the LevelScrollItem, because it reads
            // the level number through GetComponent on its own object.
            item.ClickLevelSelectComponent = itemObj.AddComponent<OnClickLevelSelect>();
            wnd.Items.Add(item);
        }
        return go;
    }
}
