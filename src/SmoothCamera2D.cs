/*
 * 2D camera follow. Each frame it eases the camera's x and y toward the target and turns the
 * camera part of the way toward the target's rotation. Either part can be switched off.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour {

    public Transform target;
    public float dampTime = 0.15f;
    public float rotateDampTime = 0.04f;
    private Vector3 velocity = Vector3.zero;
    private float rotationMod = -1;
    public bool rotateSmoothFollow = true;
    public bool positionSmoothFollow = true;

    void Update()
    {
        if (target)
        {
            if (positionSmoothFollow)
            {
                Vector3 pointWithDepth = GetComponent<Camera>().WorldToViewportPoint(new Vector3(target.position.x, target.position.y, -10));
                // delta is the offset from the world point at the viewport centre to the target.
                // SmoothDamp moves toward it over about dampTime seconds.
                Vector3 delta = new Vector3(target.position.x, target.position.y, -10) - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(.5f, .5f, pointWithDepth.z));
                Vector3 destination = transform.position + delta;
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            }

            if (rotateSmoothFollow)
            {
                Quaternion from = transform.rotation;
                Quaternion to = target.rotation;
                // A fixed Lerp factor per frame, so by default each frame closes 4% of the
                // remaining rotation.
                Quaternion rotation = Quaternion.Lerp(from, to, rotateDampTime);
                transform.rotation = rotation;
            }
        }
    }
}
