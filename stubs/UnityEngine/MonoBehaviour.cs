// Stand-in for the Unity engine: scripts, their coroutines and Invokes, and the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<KeyValuePair<IEnumerator, double>> coroutines = new List<KeyValuePair<IEnumerator, double>>();
        internal readonly List<KeyValuePair<string, double>> invokes = new List<KeyValuePair<string, double>>();

        /// <summary>Runs the routine at once to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                coroutines.Add(new KeyValuePair<IEnumerator, double>(routine, Engine.time + wait));
            }
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, double>(methodName, Engine.time + time));
        }

        internal void RunDue()
        {
            foreach (KeyValuePair<string, double> invoke in invokes.Where(i => i.Value <= Engine.time).ToList())
            {
                invokes.Remove(invoke);
                Engine.Call(this, invoke.Key);
            }
            foreach (KeyValuePair<IEnumerator, double> coroutine in coroutines.Where(c => c.Value <= Engine.time).ToList())
            {
                coroutines.Remove(coroutine);
                StartCoroutine(coroutine.Key);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side: scenes registered by name, prefabs kept out of the scene, and one frame
    /// at a time on scaled time.
    /// </summary>
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static string activeScene, sceneToLoad;

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Takes the object and its children out of the scene until Instantiate clones it.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
            return prefab;
        }

        /// <summary>Runs one frame after the given real time.</summary>
        public static void Frame(float realSeconds)
        {
            time += realSeconds * Time.timeScale;
            // Start comes before the first Update, also for scripts that another Start created.
            for (bool more = true; more;)
            {
                more = false;
                foreach (MonoBehaviour behaviour in Behaviours(true).Where(b => !b.started))
                {
                    behaviour.started = more = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours(true))
            {
                Call(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in Behaviours(false))
            {
                behaviour.RunDue();
            }
            if (sceneToLoad != null)
            {
                // Every object of the old scene goes, with its coroutines and Invokes.
                activeScene = sceneToLoad;
                sceneToLoad = null;
                objects.Clear();
                scenes[activeScene]();
                foreach (MonoBehaviour behaviour in Behaviours(true))
                {
                    Call(behaviour, "Awake");
                }
            }
        }

        static List<MonoBehaviour> Behaviours(bool activeOnly)
        {
            return objects.Where(o => !activeOnly || o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Calls a script's message by name, whatever its access; nothing when it has none.</summary>
        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
