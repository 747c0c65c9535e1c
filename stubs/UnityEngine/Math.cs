// Stand-in for the Unity engine: maths, random numbers, colours and the log.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 180f / PI;

        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From 0 to 1, both included.</summary>
        public static float value => (float)(random.Next() / (double)(int.MaxValue - 1));

        /// <summary>From min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>From min up to max, max excluded.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// LogError prints to standard output exactly as Log does, whereas Unity records it as an
        /// error entry.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
    }
}
