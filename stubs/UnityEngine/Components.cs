// Stand-in for the Unity engine (not rebuilt): sound, animation, renderers, particles, cameras and
// materials keep their state so that what a player would see and hear can be read. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public int oneShots { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot, float volumeScale = 1f) { oneShots++; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string playing { get; private set; }
        public bool Play() { return Play("default"); }
        /// <summary>
        /// Always returns true in this stub; Unity returns false when no clip of that name can be
        /// played.
        /// </summary>
        public bool Play(string animation) { isPlaying = true; playing = animation; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        internal bool emitting = true;
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }

    /// <summary>A plain orthographic camera: a screen pixel is 0.01 units across its view, the ray goes forward.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
                return o == null ? null : o.GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Unity derives this ray from the camera's projection; this stub uses 0.01 units per
            // pixel from the screen centre, so pixel (500, 300) starts 1 unit right of the camera.
            var offset = new Vector3((position.x - Screen.width / 2f) * 0.01f, (position.y - Screen.height / 2f) * 0.01f, 0f);
            return new Ray(transform.position + transform.rotation * offset, transform.forward);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable fields here; Unity's are read-only properties giving the real window
        /// size.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Purchasing { }

namespace UnityEngine.Advertisements { }

namespace UnityEngine.Advertisements.Platform.Android { }
