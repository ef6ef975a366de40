// Stand-in for NGUI's label and scroll bar: only the members src/ calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIScrollBar : MonoBehaviour
{
    float current;

    /// <summary>Held between 0 and 1.</summary>
    public float value { get { return current; } set { current = Mathf.Clamp(value, 0, 1); } }
}
