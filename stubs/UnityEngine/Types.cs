// Stand-in for the Unity engine's value types, settings and plain components. Nothing is drawn or
// heard: the components keep their state so a run can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class Debug
    {
        // The engine's log, kept apart from what the screens show.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    // Kept in memory for the process.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// A plain field that nothing here updates, unlike Unity's read-only index of the loaded
        /// scene.
        /// </summary>
        public static int loadedLevel;
        // No browser here: the address asked for is recorded.
        public static string openedURL;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void OpenURL(string url) => openedURL = url;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        // The renderer's own materials, so a texture set on one stays.
        public Material[] materials = { new Material() };
    }

    public class Collider : Component { }
    public class Camera : Behaviour { }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Animation : Behaviour
    {
        string playing;

        /// <summary>
        /// Any name plays and Play always returns true here, whereas Unity returns false when the
        /// component has no such clip. IsPlaying stays true because no clip ever ends.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public bool IsPlaying(string animation) => playing == animation;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, since no clip ends here, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // No nav mesh: while enabled the agent walks straight toward its destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (hasPath) transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
        }
    }
}
