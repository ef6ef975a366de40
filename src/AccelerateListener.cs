/*
 * Exposes the accelerate scroll bar's value as a global throttle reading, returning 0 when no
 * scroll bar is set, and lets callers zero it.
 */
using UnityEngine;

public class AccelerateListener : MonoBehaviour {
	public static AccelerateListener Instance;
	public UIScrollBar ScrolBarrAccelerate;
	public void Reset()
	{
		ScrolBarrAccelerate.value = 0;
	}
	public float GetAccelerateVal()
	{
		if (!ScrolBarrAccelerate)
			return 0;
		return ScrolBarrAccelerate.value;
	}
	void Awake()
	{
		Instance = this;
	}
	void Start () {
		if (!ScrolBarrAccelerate)
			Debug.LogError("ScrolBarrAccelerate not seted in editor");
	}
}
