// Stand-in for Unity's camera, audio and rendering components: nothing is drawn or heard; each
// keeps the state that src/ sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float Size = 5f;

        /// <summary>As an orthographic camera of half height 5 and a square view.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(l.x / (2 * Size) + 0.5f, l.y / (2 * Size) + 0.5f, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 l = new Vector3((v.x - 0.5f) * 2 * Size, (v.y - 0.5f) * 2 * Size, v.z);
            return transform.position + transform.rotation * l;
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, since nothing plays; in Unity it turns false
        /// by itself once a clip that does not loop has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Texture mainTexture { get { return textures.GetValueOrDefault("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.GetValueOrDefault(name); }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material own;

        /// <summary>The renderer's own copy of its shared material, made on first read.</summary>
        public Material material
        {
            get { return own ??= sharedMaterial is null ? new Material() : new Material(sharedMaterial); }
            set { own = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }
}
