// Stand-in for Unity's renderers and camera (UnityEngine.Camera, Renderer, SpriteRenderer, TrailRenderer, Shader, Animation,
// Animator, AnimationCurve, UnityEngine.Rendering.SortingGroup): nothing is drawn or played; they keep the
// values the code sets. Camera turns a screen point into a world point for an orthographic camera.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    // Find gives the shader of that name (shaders are not compiled here).
    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader in this stub, unlike Unity, which returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        // Orthographic: the screen's height spans 2 x orthographicSize world units, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The orthographic flag and the camera's rotation are ignored in this stub, whereas
            // Unity uses fieldOfView, with p.z as the distance from the camera, for a perspective
            // camera.
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public sealed class AnimationState
    {
        public string name;
        public float time;
        public float speed = 1;
        public bool enabled;
        public WrapMode wrapMode;
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        public string clip = "";
        public bool isPlaying;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // An unknown name creates a new state in this stub, whereas Unity's indexer
                // returns null for a clip the Animation does not have.
                if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public int GetClipCount() { return m_States.Count; }
        public bool Play() { return Play(clip); }
        public bool Play(string animation) { this[animation].enabled = true; isPlaying = true; return true; }
        public void Stop() { isPlaying = false; foreach (AnimationState s in m_States.Values) s.enabled = false; }
        public void Sample() { }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        public string currentState = "";
        public void Play(string stateName) { currentState = stateName; }
        public void Rebind() { currentState = ""; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Evaluate interpolates linearly between keys and clamps outside them.
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }

        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
