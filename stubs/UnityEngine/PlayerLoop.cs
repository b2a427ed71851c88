// Stand-in for Unity's player loop: the start calls Frame once per frame, and Clear between scenes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        static List<T> Components<T>() where T : Component =>
            GameObject.all.ToList().SelectMany(g => g.components.OfType<T>()).ToList();

        // Runs one frame: all pending Awake and Start calls, then Update, then the agents move, then
        // the coroutines resume.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.timeAsDouble += Time.deltaTime;
            Time.frameCount++;
            List<MonoBehaviour> pending;
            while ((pending = Components<MonoBehaviour>().Where(b => !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
            {
                foreach (var b in pending.Where(b => !b.started && b.isActiveAndEnabled))
                {
                    b.started = true;
                    b.Call("Awake");
                    b.Call("Start");
                }
            }
            foreach (var b in Components<MonoBehaviour>().Where(b => b.started && b.isActiveAndEnabled)) b.Call("Update");
            foreach (var agent in Components<NavMeshAgent>().Where(a => a.isActiveAndEnabled))
                agent.Move(Time.deltaTime);
            foreach (var c in coroutines.ToList())
            {
                if (c.owner && Time.frameCount >= c.resumeFrame && Time.timeAsDouble >= c.resumeTime) c.Step();
                if (c.done || !c.owner) coroutines.Remove(c);
            }
        }

        // Destroys every object of the current scene and its coroutines.
        public static void Clear()
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            coroutines.Clear();
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;

        // Runs to the next yield: null waits a frame, WaitForSeconds its seconds of game time.
        internal void Step()
        {
            done = !routine.MoveNext();
            resumeFrame = Time.frameCount + 1;
            resumeTime = Time.timeAsDouble + (routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static double timeAsDouble;
        public static float time => (float)timeAsDouble;
        public static float timeScale = 1f;
        public static int frameCount;
    }
}
