// Stand-in for the Unity engine's value types: Vector3, Quaternion (on System.Numerics) and Color.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

        public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

        public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

        public float magnitude { get { return (float) System.Math.Sqrt (x * x + y * y + z * z); } }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

        public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        /// <summary>
        /// Unity's Vector3.ToString rounds each part to a few decimals, but this stub prints every
        /// digit of each float.
        /// </summary>
        public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        internal System.Numerics.Quaternion value;

        public static Quaternion identity { get { return new Quaternion { value = System.Numerics.Quaternion.Identity }; } }

        // Degrees, turned about z, then x, then y, as in the engine.
        public static Quaternion Euler (float x, float y, float z)
        {
            const float radians = (float) (System.Math.PI / 180);
            return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll (y * radians, x * radians, z * radians) };
        }

        public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

        public static Quaternion Inverse (Quaternion rotation) { return new Quaternion { value = System.Numerics.Quaternion.Inverse (rotation.value) }; }

        public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion { value = a.value * b.value }; }

        public static Vector3 operator * (Quaternion rotation, Vector3 point)
        {
            var turned = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (point.x, point.y, point.z), rotation.value);
            return new Vector3 (turned.X, turned.Y, turned.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
