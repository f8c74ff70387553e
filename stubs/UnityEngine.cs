// Stand-in for the Unity engine, which is the host of these scripts and is not here. It holds only
// the members that the server's scripts and the start program call.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Marks a static method that the player calls once it has loaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Base of the behaviours that stand in the scene; the player calls their Start, Update and
    /// OnDestroy.
    /// </summary>
    public class MonoBehaviour
    {
    }

    public static class Application
    {
        /// <summary>
        /// The version that the started program's build file sets.
        /// </summary>
        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? "";
        public static string unityVersion => "none (stand-in)";
        public static string platform => Environment.OSVersion.Platform.ToString();
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Set by Quit; the player reads it after each frame.
        /// </summary>
        public static bool isQuitting { get; private set; }

        public static void Quit()
        {
            isQuitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Exp(float power) => MathF.Exp(power);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        /// <summary>
        /// Halves round to the even neighbour.
        /// </summary>
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Tan(float f) => MathF.Tan(f);

        /// <summary>
        /// Smooth 2D noise in 0..1, a slice of SimplexNoise.
        /// </summary>
        public static float PerlinNoise(float x, float y) => (SimplexNoise.Noise.Generate(x, y, 0f) + 1f) / 2f;
    }

    /// <summary>
    /// A whole-number position. Equal positions are equal keys in a Dictionary and in
    /// List.Contains.
    /// </summary>
    [Serializable]
    public struct Vector3Int : IEquatable<Vector3Int>
    {
        public int x;
        public int y;
        public int z;

        public Vector3Int(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public bool Equals(Vector3Int other) => x == other.x && y == other.y && z == other.z;
        public override bool Equals(object obj) => obj is Vector3Int other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }
}
