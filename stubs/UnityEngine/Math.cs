// Stands in for the Unity engine: the math that the scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

    public static float Distance(Vector3 a, Vector3 b) => ((N.Vector3)(a - b)).Length();

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    const float degrees = MathF.PI / 180;
    N.Quaternion q;

    Quaternion(N.Quaternion q) => this.q = q;

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    // Turns about z, then x, then y, as the engine does.
    public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * degrees, x * degrees, z * degrees));

    public static Quaternion LookRotation(Vector3 forward) =>
        Euler(-MathF.Asin(forward.y / Vector3.Distance(forward, Vector3.zero)) / degrees, MathF.Atan2(forward.x, forward.z) / degrees, 0);

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));

    internal static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
    public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v, a.q);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}

/// <summary>
/// Has no alpha channel, unlike Unity's Color with r, g, b and a.
/// </summary>
public struct Color
{
    public float r, g, b;

    public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);

    public override string ToString() => $"RGB({r:F1}, {g:F1}, {b:F1})";
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    /// <summary>
    /// NextDouble stays below 1, so the result lies in [min, max) up to float rounding, while
    /// Unity's float Range includes max.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}
