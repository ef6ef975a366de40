/*
 * Scrolls the renderer's main texture vertically while enabled, setting its y offset from the
 * elapsed game time.
 */
using UnityEngine;

public class TileAnimation : MonoBehaviour {

    public Renderer rend;
	public float scrollSpeed = 1f;
    private bool isAnimate;

    void OnEnable()
    {
        isAnimate = true;
    }

    void OnDisable()
    {
        isAnimate = false;
    }

    void Update()
    {
        if (!isAnimate)
            return;

        // For example, at Time.time 2 with scrollSpeed 1 the offset is -2.
        float offset = Time.time * -scrollSpeed;
        Vector2 textureOffset = rend.material.GetTextureOffset("_MainTex");
        textureOffset.y = offset;
        rend.material.SetTextureOffset("_MainTex", textureOffset);
    }

}
