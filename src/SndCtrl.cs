using UnityEngine;

/// <summary>
/// Central access point for game sounds, where every call silently does nothing if its AudioSource
/// is not assigned.
/// </summary>
public class SndCtrl : MonoBehaviour 
{
    public static SndCtrl Instance;
    public AudioSource ButtonClickSnd;
    public AudioSource PlayerCrushSnd;
    public AudioSource EngineSnd;
    public AudioSource WheelsContactSnd;
    public AudioSource WheelsCloseSnd;

    // Call this function to play button click snd
    public void ButtonClick()
    {
        if (ButtonClickSnd)
        {
            ButtonClickSnd.Play();
        }

    }

    // Call this function to play player crush snd
    public void PlayerCrush()
    {
        if (PlayerCrushSnd)
        {
            PlayerCrushSnd.Play();
        }
    }

  // Engine start
    public void EngineStart()
    {
        if (EngineSnd)
        {
            EngineSnd.Play();
        }
    }

    // Engine stop
    public void EngineStop()
    {
        if (EngineSnd)
        {
            EngineSnd.Stop();
        }
    }

    // EngineChange pitch
    public void EnginePitch(float val)
    {
        if (EngineSnd)
        {
            EngineSnd.pitch = val;
        }
    }

    // WheelsContactSnd play
    public void WheelsContact()
    {
        if (WheelsContactSnd)
        {
            WheelsContactSnd.Play();
        }
    }

    // WheelsCloseSnd play
    public void WheelsClose()
    {
        if (WheelsCloseSnd)
        {
            WheelsCloseSnd.Play();
        }
    }


    void Awake()
    {
        Instance = this;
    }

}
