/*
 * Gives a global instance whose Log only prints the event string to the Unity console.
 */
using UnityEngine;

public class AnaliticsGame : MonoBehaviour {

    public static AnaliticsGame Instance;

	// Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    public void Log(string eventString)
    {
        Debug.Log("put here G analitics " + eventString);
    }

}
