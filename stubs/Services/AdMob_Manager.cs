// Stand-in for the AdMob ad manager: no ad network here; each ad prints that it was shown and is
// kept in Shown for the start's status and the tests.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance;
    public List<string> Shown = new List<string>();

    public void ShowBanner() { Show("banner"); }
    public void ShowInterstitial() { Show("interstitial"); }

    void Show(string ad)
    {
        Shown.Add(ad);
        Console.WriteLine("ad: " + ad + " shown");
    }

    void Awake()
    {
        Instance = this;
    }
}
