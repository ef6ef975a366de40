/*
 * Do turns one text line into one player action. It splits the line into words, and Act picks the
 * action from the first word and the word count. Any message Act returns is printed in place of
 * the status. After an action that succeeds, one frame runs, except for wait, which runs its own
 * time; then Status builds the line from objects found by the names GameScene gives them. Show and
 * Value print an object's scripts and their public fields for the show action.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's actions, one a line, done as Unity and NGUI would do them, each followed by one
/// frame; and the status line that tells what the screen shows.
/// </summary>
public static class Player
{
    /// <summary>
    /// Order matters: Status names the first window in this list that is active.
    /// </summary>
    static readonly string[] windows = { "ControlsWnd", "LoadingWnd", "GamePlayWnd", "PauseWnd", "LevelWinWnd", "GameWinWnd", "LevelFailWnd", "LevelSelectWnd" };
    /// <summary>
    /// Status prints these without the Label suffix, so SpeedUpLabel appears as SpeedUp.
    /// </summary>
    static readonly string[] hints = { "SpeedUpLabel", "JoystickLabel", "AcceleratorUpLabel", "WayPointLabel", "SlowDownLabel", "SpeedDownLabel" };

    /// <summary>Does one action and returns what it prints, the status line last.</summary>
    public static string Do(string line)
    {
        // A null separator array splits on any whitespace, so a blank line prints only the status
        // and runs no frame.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return Status();
        string said;
        try
        {
            said = Act(w);
        }
        catch (FormatException)
        {
            // Both Num and int.Parse throw FormatException on a bad number. The line is then
            // reported, and no frame runs.
            said = "not a number in: " + line;
        }
        if (said != null)
            return said;
        // wait already advances time through Host.Run, so it gets no extra frame.
        if (w[0] != "wait")
            Host.Frame();
        return (w[0] == "show" ? Show(w[1]) + "\n" : "") + Status();
    }

    static float Num(string s)
    {
        // Invariant culture makes 0.5 parse as one half whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static string Act(string[] w)
    {
        // The verb joins the first word with the word count, so tilt 0 0.5 -1 becomes tilt/4. A
        // known word with the wrong count falls through to unknown action.
        string verb = w[0] + "/" + w.Length;
        if (verb == "wait/2")
            Host.Run(Num(w[1]));
        else if (verb == "throttle/2")
            Host.Find("Throttle").GetComponent<UIScrollBar>().value = Num(w[1]);
        else if (verb == "tilt/4")
            Input.acceleration = new Vector3(Num(w[1]), Num(w[2]), Num(w[3]));
        else if (verb == "stick/2" && w[1] == "off")
            Host.Find("Joystick").SendMessage("OnPressUpJoyStick");
        else if (verb == "stick/3")
        {
            GameObject stick = Host.Find("Joystick");
            // The press message is sent before the pivot moves; stick 50 -20 sets the pivot to
            // local (50, -20, 0).
            stick.SendMessage("OnPressDownJoyStick");
            stick.GetComponent<JoyStickCtrl>().Pivot.localPosition = new Vector3(Num(w[1]), Num(w[2]), 0);
        }
        else if (verb == "key/3" && Enum.TryParse(w[1], out KeyCode key) && (w[2] == "down" || w[2] == "up"))
        {
            if (w[2] == "down")
                Host.PressKey(key);
            else
                Host.ReleaseKey(key);
        }
        else if (verb == "click/3" || verb == "click/4" || verb == "show/2")
        {
            GameObject go = Host.Find(w[1]);
            if (go == null)
                return "no object " + w[1];
            // show only checks here that the object exists; Do prints it after the frame.
            if (w[0] == "show")
                return null;
            // Hidden objects, including the children of a hidden window, refuse clicks.
            if (!go.activeInHierarchy)
                return w[1] + " is not shown";
            // w[2] names the message. A fourth word is passed as its int argument; otherwise the
            // argument is null.
            go.SendMessage(w[2], w.Length == 4 ? (object)int.Parse(w[3]) : null);
            if (AnaliticsBtnClicks.Instance)
                AnaliticsBtnClicks.Instance.ClickLog(w[1], w[2]);
        }
        else
            return "unknown action: " + string.Join(" ", w);
        return null;
    }

    static string Text(string label)
    {
        return Host.Find(label).GetComponent<UILabel>().text;
    }

    public static string Status()
    {
        // The window is shown as - when none is active.
        string wnd = windows.FirstOrDefault(n => Host.Find(n).activeSelf) ?? "-";
        // Level -1 is printed when the scene has no LevelsCtrl.
        string s = "[" + wnd + "] level " + (LevelsCtrl.Instance ? LevelsCtrl.Instance.GetCurrentLevelNum() : -1);
        s += " | speed " + (AirBusCtrl.Instance ? AirBusCtrl.Instance.GetSpeed().ToString("F1", CultureInfo.InvariantCulture) : "-");
        s += " | alt " + Text("AltLabel") + " | waypoints " + Text("WaypointLabel") + " | timer " + Text("TimerLabel");
        if (wnd == "LevelWinWnd" || wnd == "GameWinWnd")
            s += " | stars " + Enumerable.Range(1, 3).Count(i => Host.Find(wnd + "Star" + i + "On").activeSelf);
        if (wnd == "LevelSelectWnd")
            s += " | levels" + string.Concat(Host.Find(wnd).GetComponent<LevelSelectWnd>().Items.Select(Item));
        s += " | hints " + string.Join(",", hints.Where(h => Host.Find(h).activeInHierarchy).Select(h => h.Replace("Label", "")));
        return s + " | view " + View();
    }

    /// <summary>A level list item: its number, then its stars or "locked", "<" marking it.</summary>
    static string Item(LevelScrollItem item)
    {
        string stars = Enumerable.Range(1, 3).Count(i => Host.Find(item.name + "Star" + i + "On").activeSelf) + "*";
        // An item whose label reads 2, with two stars and selected, prints " 2:2*<"; a locked item
        // prints locked in place of its stars.
        return " " + item.LevelNum.text + ":" + (item.LockedSprite.activeSelf ? "locked" : stars) + (item.SelectedSprite.activeSelf ? "<" : "");
    }

    /// <summary>The cabin, or the point the main camera stands at.</summary>
    static string View()
    {
        if (!CameraPlayerCtrl.Instance)
            return "-";
        CameraPlayerCtrl cams = CameraPlayerCtrl.Instance;
        // An enabled cabin camera takes precedence over any view point.
        if (cams.CabineCam.enabled)
            return "cabin";
        Vector3 at = cams.StandartCam.transform.position;
        // The crash point is checked after the three view points. A camera that is not within 0.01
        // of any of them prints -.
        Transform point = cams.cameraViewPoints.Append(cams.CrashCamPos).FirstOrDefault(p => Vector3.Distance(p.position, at) < 0.01f);
        return point ? point.name : "-";
    }

    /// <summary>An object's active state, position, and its scripts' public fields.</summary>
    public static string Show(string name)
    {
        GameObject go = Host.Find(name);
        string s = name + ": active " + go.activeInHierarchy + ", position " + go.transform.position;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            s += "\n  " + mb.GetType().Name + ":";
            // Only public instance fields are listed, not properties.
            foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                s += " " + f.Name + "=" + Value(f.GetValue(mb));
        }
        return s;
    }

    static string Value(object v)
    {
        // Unity's object test makes a destroyed or missing reference print as null.
        if (v is UnityEngine.Object o)
            return o ? o.name : "null";
        // Strings are enumerable too, so they are kept out of the list case.
        if (v is System.Collections.IEnumerable list && !(v is string))
            return "[" + string.Join("; ", list.Cast<object>().Select(Value)) + "]";
        // Other class instances show their public fields one level deep, each printed with plain
        // ToString.
        if (v != null && v.GetType().IsClass && !(v is string))
            return string.Join(" ", v.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(v)));
        return v == null ? "null" : v.ToString();
    }
}
