// Stands in for the Unity engine: devices and services, each plain.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode { A, D, S, W, Space, LeftShift }

public static class Input
{
    static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    static float mouseX, mouseY;

    public static void SetKey(KeyCode key, bool down)
    {
        if (down)
        {
            keys.Add(key);
        }
        else
        {
            keys.Remove(key);
        }
    }

    public static void SetMouse(float x, float y) => (mouseX, mouseY) = (x, y);

    internal static void Clear()
    {
        keys.Clear();
        SetMouse(0, 0);
    }

    public static bool GetKey(KeyCode key) => keys.Contains(key);

    public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);

    public static float GetAxis(string axisName) => axisName switch
    {
        "Vertical" => Axis(KeyCode.W, KeyCode.S),
        "Horizontal" => Axis(KeyCode.D, KeyCode.A),
        "Mouse X" => mouseX,
        "Mouse Y" => mouseY,
        _ => 0
    };

    static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public class Camera : Behaviour
{
}

// Stands on a flat floor at height 0.
public class CharacterController : Component
{
    public bool isGrounded { get; private set; }

    public void Move(Vector3 motion)
    {
        Vector3 next = transform.position + motion;
        isGrounded = next.y <= 0;
        next.y = Math.Max(next.y, 0);
        transform.position = next;
    }
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public bool isPlaying { get; private set; }

    /// <summary>
    /// Stays playing until Stop, with or without a clip; in Unity a clip that does not loop ends on
    /// its own.
    /// </summary>
    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class RuntimeAnimatorController : Object
{
}

public class Animator : Behaviour
{
    public RuntimeAnimatorController runtimeAnimatorController;
}

public class Light : Behaviour
{
    public Color color;
}

public static class Application
{
    public static event Action quitting;

    /// <summary>
    /// Only raises quitting; unlike Unity, the process goes on.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public class HideInInspector : Attribute
{
}

public class RequireComponent : Attribute
{
    internal Type type;

    public RequireComponent(Type type) => this.type = type;
}
