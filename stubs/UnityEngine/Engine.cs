// Stand-in for the Unity engine: the player loop. It boots the game's assembly as the engine
// does, runs frames on a simulated clock, clicks buttons by their object path and prints the
// screen. The console player and the tests drive the game through these steps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        // Runs until idle stop after this much simulated time, should a coroutine never end.
        const double IDLE_BOUND_SECONDS = 600;

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<string> printed = new List<string>();

        internal static long Frame { get; private set; }

        public static void Boot(Assembly game)
        {
            foreach (var method in game.GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false))
                {
                    method.Invoke(null, null);
                }
            }
            RunUntilIdle();
        }

        /// <summary>
        /// Destroys the scene and its coroutines, so that the next Boot starts afresh.
        /// </summary>
        public static void Reset()
        {
            foreach (var root in Roots.ToArray())
            {
                Object.Destroy(root);
            }
            Coroutines.Clear();
            behaviours.Clear();
            printed.Clear();
        }

        public static void RunUntilIdle()
        {
            double bound = Time.time + IDLE_BOUND_SECONDS;
            do
            {
                RunFrame();
            }
            while (Coroutines.Count > 0 && Time.time < bound);
        }

        public static void RunFor(float seconds)
        {
            long end = Frame + (long)Math.Ceiling(seconds * 60);
            while (Frame < end)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// The path is object names joined by '/': the first is matched from any active object,
        /// the rest down its children.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject found = ActiveObjects(Roots, 0).Select(item => item.gameObject).FirstOrDefault(item => item.name == names[0]);
            for (int i = 1; i < names.Length && found != null; i++)
            {
                found = found.transform.Select(child => child.gameObject).FirstOrDefault(child => child.name == names[i]);
            }
            return found;
        }

        /// <summary>
        /// Clicks as a pointer does: only an active object whose Button is interactable.
        /// </summary>
        public static bool Click(string path)
        {
            GameObject target = Find(path);
            Button button = target == null ? null : target.GetComponent<Button>();
            if (button == null || !target.activeInHierarchy || !button.interactable)
            {
                Print("\"" + path + "\" can't be clicked");
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        /// <summary>
        /// The log and sound lines printed since the last call.
        /// </summary>
        public static List<string> TakePrinted()
        {
            var lines = new List<string>(printed);
            printed.Clear();
            return lines;
        }

        /// <summary>
        /// Each active object indented by its depth, with its Text's text and its Animator's
        /// last trigger.
        /// </summary>
        public static string DescribeScreen()
        {
            var screen = new StringBuilder();
            foreach (var (gameObject, depth) in ActiveObjects(Roots, 0))
            {
                screen.Append(' ', depth * 2).Append(gameObject.name);
                Text text = gameObject.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text))
                {
                    screen.Append(" \"").Append(text.text).Append('"');
                }
                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null && animator.lastTrigger != null)
                {
                    screen.Append(" <").Append(animator.lastTrigger).Append('>');
                }
                screen.AppendLine();
            }
            return screen.ToString();
        }

        internal static void Print(string line)
        {
            printed.Add(line);
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            Call(behaviour, "Awake");
        }

        static IEnumerable<(GameObject gameObject, int depth)> ActiveObjects(IEnumerable<GameObject> objects, int depth)
        {
            foreach (var gameObject in objects.Where(item => item.activeSelf).ToArray())
            {
                yield return (gameObject, depth);
                foreach (var child in ActiveObjects(gameObject.transform.Select(item => item.gameObject), depth + 1))
                {
                    yield return child;
                }
            }
        }

        static void RunFrame()
        {
            Frame++;
            behaviours.RemoveAll(behaviour => !behaviour);
            var running = behaviours.Where(behaviour => behaviour.gameObject.activeInHierarchy).ToArray();
            foreach (var behaviour in running.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in running)
            {
                Call(behaviour, "Update");
            }
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (!coroutine.owner)
                {
                    Coroutines.Remove(coroutine);
                }
                else if (coroutine.resumeAt <= Time.time)
                {
                    coroutine.Step();
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
        }
    }
}
