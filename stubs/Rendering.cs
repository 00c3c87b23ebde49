// Stand-in for the Unity engine (not Unity's code): sprites, renderers, particles, camera, gizmos,
// animator and audio, written from how the game's scripts call them and from the engine's documented
// behaviour. Nothing is drawn or heard: each type holds the values the scripts set and read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    // Renderer is a Component with its own enabled flag (not a Behaviour), as in Unity.
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        // Nothing here has a mesh or art size, so the bounds are a point at the object's position.
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, Math.Max(0, value)); }
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            points[index] = position;
        }
        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.GetPosition index out of bounds!"); return Vector3.zero; }
            return points[index];
        }
        // Only the first positionCount points are taken; positionCount is set first, as Unity asks.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        }
    }

    // Nothing is simulated: no particle is ever emitted, so counts are 0 and GetParticles fills nothing.
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
        }

        // Play On Awake is on by default in Unity, so a system starts out playing.
        bool playing = true, paused;
        readonly List<Particle> particles = new List<Particle>();

        public bool isPlaying { get { return playing && !paused; } }
        public bool isStopped { get { return !playing && !paused; } }
        public int particleCount { get { return particles.Count; } }

        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing) paused = true; }
        public int GetParticles(Particle[] array)
        {
            int n = Math.Min(array.Length, particles.Count);
            for (int i = 0; i < n; i++) array[i] = particles[i];
            return n;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float nearClipPlane = 0.3f;
        public Color backgroundColor = new Color32(49, 77, 121, 5);

        // The first enabled camera on an active GameObject tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Live())
                {
                    if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera cam = go.GetComponents<Camera>().FirstOrDefault(c => c.enabled);
                    if (cam != null) return cam;
                }
                return null;
            }
        }

        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        // A plain orthographic view centred on the camera: half the screen's height spans orthographicSize
        // world units; a point's z is its distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float unitsPerPixel = orthographicSize / (Screen.height / 2f);
            return new Vector3(cam.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                               cam.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                               cam.z + position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float pixelsPerUnit = (Screen.height / 2f) / orthographicSize;
            return new Vector3(Screen.width / 2f + (position.x - cam.x) * pixelsPerUnit,
                               Screen.height / 2f + (position.y - cam.y) * pixelsPerUnit,
                               position.z - cam.z);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;
        readonly float stateLength;
        internal AnimatorStateInfo(string name, float length) { stateName = name; stateLength = length; }
        public float length { get { return stateLength; } }
        public bool IsName(string name) { return stateName != null && stateName == name; }
    }

    // A store of parameters that reads back what was set; there are no states or transitions, so a
    // trigger stays set until ResetTrigger and StateMachineBehaviour callbacks come only from a caller.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        string stateName;
        public float speed = 1f;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { bools[name] = true; }
        public void ResetTrigger(string name) { bools[name] = false; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

        public void Play(string stateName) { this.stateName = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(stateName, 0f); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Unity reads a clip's length from its audio data; here there is none, so whoever makes the clip sets it.
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    // Silent: a source plays from Play until Stop or, when not looping, until its clip's length in
    // seconds of Time.time has passed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float pitch = 1f;
        float sourceVolume = 1f;
        bool playing, paused;
        float startedAt, pausedAt;

        public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp01(value); } }

        float Elapsed { get { return paused ? pausedAt : Math.Max(0f, Time.time - startedAt); } }
        public bool isPlaying
        {
            get
            {
                if (!playing || paused || clip == null) return false;
                if (loop) return true;
                if (Time.time < startedAt) return true;
                return Elapsed < clip.length;
            }
        }
        public float time
        {
            get
            {
                if (!playing || clip == null || clip.length <= 0f) return 0f;
                return loop ? Elapsed % clip.length : Math.Min(Elapsed, clip.length);
            }
            set
            {
                if (paused) pausedAt = value; else startedAt = Time.time - value;
            }
        }

        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay)
        {
            playing = true; paused = false;
            startedAt = Time.time + delay;
        }
        public void Stop() { playing = false; paused = false; }
        public void Pause()
        {
            if (!playing || paused) return;
            pausedAt = Elapsed;
            paused = true;
        }
        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startedAt = Time.time - pausedAt;
        }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) Debug.LogError("PlayOneShot was called with a null AudioClip.");
        }
    }
}

namespace UnityEngine.Audio
{
    // EndWeakPoint imports this namespace and uses nothing from it.
    public class AudioMixer : Object { }
}
