/*
 * Speedometer needle. SetPercent stores a value, and Update turns ArrowPivot's local z rotation to
 * that share of angleMax.
 */
using UnityEngine;

public class SpeedMeter : MonoBehaviour
{

    public static SpeedMeter Instance;
    public float angleMin;
    public GameObject ArrowPivot;
    public float angleMax = 200f;
    public float CurrentPercent = 1;

    public void SetPercent(float percent)
    {
        CurrentPercent = percent;
    }

    private void Refresh()
    {
        if (!ArrowPivot)
            return;

        // Equivalent to angleMax * percent / 100. For example, 50 with angleMax 200 gives 100
        // degrees, and 0 gives 0 because the inner division yields infinity.
        float angle = angleMax / (100.0f / CurrentPercent);

        Vector3 euler = ArrowPivot.transform.localEulerAngles;
        euler.z = angle;

        ArrowPivot.transform.localEulerAngles = euler;

    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    void Update()
    {
        Refresh();
    }
}
