using UnityEngine;

/// <summary>
/// Keeps the camera at its view point, looking at Target. Switched off, it stays where it is.
/// </summary>
public class CameraLookAt : MonoBehaviour {

    public Transform Target;
    Transform viewPoint;

    public void SetNewPos(Transform pos)
    {
        viewPoint = pos;
        Follow();
    }

    void Follow()
    {
        if (!viewPoint)
        {
            return;
        }

        transform.position = viewPoint.position;
        if (Target)
        {
            transform.LookAt(Target);
        }
    }

    void Update()
    {
        Follow();
    }
}
