// Stand-in for the engine's player loop and services, not the engine: Time, Screen, Camera.main,
// Debug, Resources, WaitForSeconds and HideInInspector, and EngineHost, the host part that a
// program or test calls in the engine's place to register assets, run frames and reset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Advances the clock, calls Start once where it is due, then Update, then the coroutines.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        live.Add(b);
                    }
                }
            }
            foreach (Behaviour b in live)
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (Behaviour b in live)
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    b.Send("Update");
                }
            }
            MonoBehaviour.RunCoroutines();
        }

        // Makes asset the answer of Resources.Load under path.
        public static void Register(string path, Object asset)
        {
            Resources.assets[path] = asset;
        }

        // Destroys every object, sending OnDestroy to the behaviours that awoke as a scene unload
        // does, and clears the clock, assets, coroutines and the random sequence.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all)
            {
                foreach (Component c in go.components)
                {
                    if (c.awoken && c is Behaviour b)
                    {
                        b.Send("OnDestroy");
                    }
                }
            }
            foreach (GameObject go in GameObject.all)
            {
                go.MarkDestroyed();
            }
            GameObject.all.Clear();
            Resources.assets.Clear();
            MonoBehaviour.routines.Clear();
            Time.time = Time.deltaTime = 0f;
            Random.source = new System.Random(0);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // null when nothing of type T is registered under path.
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset as T;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
