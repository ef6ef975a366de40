/*
 * Controls the player's camera: cycles the follow camera through preset view points and a cockpit
 * camera, toggles blur and fixes the view at a crash position.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;

public class CameraPlayerCtrl : MonoBehaviour {

    public static CameraPlayerCtrl Instance;
	public BlurOptimized blurEffect;
	public List<Transform> cameraViewPoints;
	public CameraLookAt lookatComponent;
    public Camera CabineCam;
    public Camera StandartCam;
    public Transform CrashCamPos;
	/// <summary>
	/// -1 means no view yet; ChangeView increments first, so the first call picks point 0.
	/// </summary>
	int curView = -1;
	public void BlurEnable(bool isEnable)
	{
		if (!blurEffect)
			return;
		blurEffect.enabled = isEnable;
	}

	public void ChangeView()
	{
        if(!lookatComponent)
        {
            Debug.LogError("CameraPlayerCtrl lookatComponent == null");
            return;
        }

		if (cameraViewPoints.Count < 1)
			return ;

		// With two points the calls go 0, 1, cockpit at 2, then 3 wraps back to 0; the cockpit
		// step keeps the last follow point.
		curView++;
		if(curView < cameraViewPoints.Count)
		{
            ShowCabineCamera(false);
            lookatComponent.SetNewPos(cameraViewPoints[curView]);
		}
        if (curView == cameraViewPoints.Count)
        {
            ShowCabineCamera (true);
		} 

		if (curView > cameraViewPoints.Count)
		{
			curView = 0;
            lookatComponent.SetNewPos(cameraViewPoints[curView]);
            ShowCabineCamera(false);
        }
	}

    public void CrushCamSet()
    {
        ShowCabineCamera(false);
		if (CrashCamPos)
		{ 
			lookatComponent.SetNewPos(CrashCamPos);
			// Disabling the look-at component after moving it leaves the camera at the crash
			// point.
			lookatComponent.enabled = false;
		}
    }
    void ShowCabineCamera(bool isShow)
    {
        if (GamePlayWnd.Instance)
            GamePlayWnd.Instance.ShowCabine(isShow);
		if(CabineCam)
			CabineCam.enabled = isShow;  
		if(StandartCam)
            StandartCam.enabled = !isShow;
    }
    void Awake()
    {
        Instance = this;
    }

	public void ResetCam()
	{
		curView = -1;
		ChangeView();
	}

	void Start(){
		ChangeView();
	}
}
