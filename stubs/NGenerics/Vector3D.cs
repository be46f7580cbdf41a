// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// a 3D vector value, written from the GET client's calls.
using System;

namespace NGenerics.DataStructures.General
{
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The vector that leads from one point to another.
        /// </summary>
        public Vector3D(Vector3D from, Vector3D to)
            : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double LengthSquared
        {
            get { return X * X + Y * Y + Z * Z; }
        }

        public double Length
        {
            get { return Math.Sqrt(LengthSquared); }
        }

        public static Vector3D operator +(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3D operator *(Vector3D v, double s)
        {
            return new Vector3D(v.X * s, v.Y * s, v.Z * s);
        }

        public static Vector3D operator *(double s, Vector3D v)
        {
            return v * s;
        }

        public static Vector3D operator /(Vector3D v, double s)
        {
            return new Vector3D(v.X / s, v.Y / s, v.Z / s);
        }

        public static bool operator ==(Vector3D a, Vector3D b)
        {
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Vector3D a, Vector3D b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3D && this == (Vector3D)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() << 1) ^ (Z.GetHashCode() << 2);
        }
    }
}
