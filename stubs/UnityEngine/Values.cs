// Stand-in for the Unity engine (UnityEngine): values, screen, time, saved prefs, the store link,
// coroutine waits, physics and audio, as far as this game's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>The upper bound is exclusive.</summary>
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    /// <summary>A phone's landscape screen.</summary>
    public static class Screen
    {
        public const int width = 1920, height = 1080;
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    /// <summary>Kept in memory; Save writes them as KEY=value lines to PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void Save()
        {
            File.WriteAllLines("PlayerPrefs.txt", values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        /// <summary>Prints the address, as the phone would open it.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true, isDone;
        internal int sceneIndex, frame;
    }

    public class Coroutine { }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Camera : Behaviour { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>A play prints one line naming the clip; at volume 0 it is silent.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip clip)
        {
            if (volume > 0f)
                Console.WriteLine(gameObject.name + " plays " + clip.name);
        }
    }
}
