/*
 * Debug buttons that hide or show the aircraft wheels through AirBusCtrl, doing nothing when it
 * has no instance.
 */
using UnityEngine;

public class DebugWnd : MonoBehaviour {

    public void ClicedHideWheels()
    {
        if (AirBusCtrl.Instance)
        {
            AirBusCtrl.Instance.HideWheels();
        }
    }

    public void ClickedShowWheels()
    {
        if  (AirBusCtrl.Instance)
        {
            AirBusCtrl.Instance.ShowWheels();
        }

    }
}
