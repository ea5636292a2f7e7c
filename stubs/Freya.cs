// Stand-in of the Mathfs math library (namespace Freya): the few types this project uses.
using UnityEngine;

namespace Freya
{
    /// <summary>A line, ray or segment: points Origin + Dir * t for every t that ContainsT accepts.</summary>
    public interface ILinear2D
    {
        Vector2 Origin { get; }
        Vector2 Dir { get; }
        bool ContainsT(float t);
    }

    /// <summary>None, one or two results; count says how many of a and b hold one.</summary>
    public readonly struct ResultsMax2<T> where T : struct
    {
        public readonly int count;
        public readonly T a, b;

        public ResultsMax2(T a)
        {
            count = 1;
            this.a = a;
            b = default;
        }

        public ResultsMax2(T a, T b)
        {
            count = 2;
            this.a = a;
            this.b = b;
        }
    }

    public struct Bivector3
    {
        public float yz, zx, xy;

        public Bivector3(float yz, float zx, float xy)
        {
            this.yz = yz;
            this.zx = zx;
            this.xy = xy;
        }
    }

    /// <summary>A scalar and a bivector part.</summary>
    public struct Rotor3
    {
        public float r;
        public Bivector3 b;

        public Rotor3(float r, Bivector3 b)
        {
            this.r = r;
            this.b = b;
        }
    }
}
