// Stand-in for the Google Analytics plug-in: nothing is sent; each event prints and is kept in
// Events for the start's status and the tests.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics Instance;
    public List<string> Events = new List<string>();

    public void LogEvent(string category, string action, string label, long value)
    {
        string e = category.Trim() + " | " + action + " | " + label + " | " + value;
        Events.Add(e);
        Console.WriteLine("analytics: " + e);
    }

    void Awake()
    {
        Instance = this;
    }
}
