// Stand-in for the Unity engine and its microphone: only what the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Makes an empty object named after the original plus (Clone) and ignores position and
        /// rotation, whereas Unity copies the original with its components.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            new GameObject(original.name + "(Clone)");
    }

    public class GameObject : Object
    {
        public static List<GameObject> scene = new List<GameObject>();
        List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            foreach (Type type in components)
            {
                Component component = (Component)Activator.CreateInstance(type);
                component.gameObject = this;
                this.components.Add(component);
            }
        }

        public static GameObject Find(string name) => scene.Find(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine only up to its first yield and never resumes it, whereas Unity steps a
        /// coroutine on later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => routine.MoveNext();

        /// <summary>
        /// Does nothing in this stub, whereas Unity stops coroutines started under that method
        /// name.
        /// </summary>
        public void StopCoroutine(string methodName) { }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            GameObject prefab = new GameObject(Path.GetFileName(path));
            GameObject.scene.Remove(prefab);
            return prefab;
        }
    }

    public class AudioClip
    {
        public float[] samples;
        public int frequency;
    }

    public static class Microphone
    {
        public static float[] recording = new float[0];

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) =>
            new AudioClip { samples = recording, frequency = frequency };

        public static int GetPosition(string deviceName) => recording.Length;

        /// <summary>
        /// Does nothing here, whereas Unity stops the recording.
        /// </summary>
        public static void End(string deviceName) { }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        float playedFrom;

        public void Play() => playedFrom = Time.time;

        public void GetOutputData(float[] samples, int channel)
        {
            int end = (int)((Time.time - playedFrom) * clip.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                int p = end - samples.Length + i;
                samples[i] = p >= 0 && p < clip.samples.Length ? clip.samples[p] : 0;
            }
        }
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public struct Vector3
    {
        public static Vector3 zero;
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class DisallowMultipleComponent : Attribute { }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}
