// Stand-in for the Unity engine (not Unity's code): the frame loop, the clock, coroutines and PlayerPrefs.
// EngineLoop is the host's part: it plays frames, empties the scene and fills serialized fields.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly List<(MonoBehaviour owner, IEnumerator steps, double resumeAt, int frame)> s_routines = new();
        private static double s_time;
        private static int s_frame;

        public static int routineCount => s_routines.Count;

        public static void PlayFrame(float deltaTime)
        {
            s_frame++;
            s_time += deltaTime;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = GameObject.s_scene.SelectMany(o => o.m_components.OfType<MonoBehaviour>()).ToList();
            // Awake runs at the next frame here, unlike Unity, which calls it inside AddComponent
            // on an active object.
            Call(behaviours.Where(b => !b.m_awoken), "Awake", b => b.m_awoken = true);
            Call(behaviours.Where(b => !b.m_started), "Start", b => b.m_started = true);
            Call(behaviours, "Update", b => { });
            foreach (var routine in s_routines.ToList())
            {
                // A routine whose object is inactive waits here, unlike Unity, which stops an
                // object's coroutines when the object is deactivated.
                if (routine.owner != null && routine.owner.gameObject.activeInHierarchy && routine.frame < s_frame && routine.resumeAt <= s_time)
                {
                    s_routines.Remove(routine);
                    Step(routine.owner, routine.steps);
                }
            }
        }

        // Awake, Start and Update are found by name, whatever their access, as Unity finds them.
        private static void Call(IEnumerable<MonoBehaviour> behaviours, string message, System.Action<MonoBehaviour> mark)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour != null && behaviour.gameObject.activeInHierarchy)
                {
                    mark(behaviour);
                    behaviour.GetType().GetMethod(message, FLAGS, null, System.Type.EmptyTypes, null)?.Invoke(behaviour, null);
                }
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps.MoveNext())
            {
                double wait = steps.Current is WaitForSeconds w ? w.m_seconds : 0;
                s_routines.Add((owner, steps, s_time + wait, s_frame));
            }
        }

        public static void Reset()
        {
            GameObject.s_scene.ToList().ForEach(o => o.Remove());
            s_routines.Clear();
            s_time = 0;
            s_frame = 0;
        }

        // Fills a [SerializeField] field by name, as the Inspector does.
        public static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, FLAGS).SetValue(target, value);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) => m_seconds = seconds;
    }

    /// <summary>
    /// Yielding this waits for the next frame here, as any yield but WaitForSeconds does, unlike
    /// Unity, which resumes it at the end of the same frame.
    /// </summary>
    public class WaitForEndOfFrame
    {
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue) => s_values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static void SetFloat(string key, float value) => s_values[key] = value;

        public static string GetString(string key, string defaultValue) => s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => s_values[key] = value;

        public static void DeleteAll() => s_values.Clear();
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => s_random.Next(minInclusive, maxExclusive);
    }
}
