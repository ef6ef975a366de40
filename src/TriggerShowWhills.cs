/*
 * Trigger volume that shows the aircraft wheels when an object tagged Player enters it and hides
 * them when it leaves. Nothing happens without AirBusCtrl.
 */
using UnityEngine;

public class TriggerShowWhills : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
            ShowWhills(true);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
             ShowWhills(false);
    }

    void ShowWhills(bool isShow)
    {
        if (AirBusCtrl.Instance)
        {
            if (isShow)
                AirBusCtrl.Instance.ShowWheels();

            if (!isShow)
                AirBusCtrl.Instance.HideWheels();
        }
    }
}
