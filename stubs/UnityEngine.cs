// Stand-in for the Unity engine, which can't be had here: the members called, and a player loop that
// runs a frame a call. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// Base of the engine's objects: true in a condition while it exists.
/// </summary>
public class Object
{
    public string name;

    public static implicit operator bool(Object obj) => obj != null;
}

/// <summary>
/// An object of the active scene, holding components.
/// </summary>
public class GameObject : Object
{
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        PlayerLoop.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this, name = name };
        components.Add(component);
        component.SendMessage("Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;
}

/// <summary>
/// A part of a GameObject, named as it.
/// </summary>
public class Component : Object
{
    public GameObject gameObject;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public void SendMessage(string methodName)
    {
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

/// <summary>
/// A UI panel's place on the screen.
/// </summary>
public class RectTransform : Component
{
}

/// <summary>
/// A script: Awake, Start and Update are called by name, and it runs coroutines.
/// </summary>
public class MonoBehaviour : Component
{
    internal bool started;
    internal List<Coroutine> coroutines = new();

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { routine = routine };
        if (routine.MoveNext())
        {
            coroutines.Add(coroutine);
        }

        return coroutine;
    }

    public void StopCoroutine(Coroutine coroutine) => coroutines.Remove(coroutine);
}

/// <summary>
/// A running routine, stepped once a frame.
/// </summary>
public class Coroutine
{
    internal IEnumerator routine;
}

/// <summary>
/// Runs frames as Unity's player loop does, over the objects of the active scene.
/// </summary>
public static class PlayerLoop
{
    internal static List<GameObject> objects = new();

    public static void RunFrame(float deltaTime, params KeyCode[] keysDown)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Input.keysDown = keysDown;
        var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.SendMessage("Start");
        }

        behaviours.ForEach(b => b.SendMessage("Update"));
        behaviours.ForEach(b => b.coroutines.RemoveAll(c => !c.routine.MoveNext()));

        SceneManager.SwitchScene();
    }
}

/// <summary>
/// The clock of the player loop.
/// </summary>
public static class Time
{
    public static float time, deltaTime;
}

public enum KeyCode
{
    Space, Escape, Return, UpArrow, DownArrow, W, S, E, P, Q
}

/// <summary>
/// The keys pressed in this frame.
/// </summary>
public static class Input
{
    internal static KeyCode[] keysDown = new KeyCode[0];

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

/// <summary>
/// A colour with red, green, blue and alpha from 0 to 1.
/// </summary>
public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1f)
    {
        (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public static Color white => new Color(1f, 1f, 1f);

    public static Color Lerp(Color from, Color to, float t)
    {
        t = Math.Clamp(t, 0f, 1f);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }
}

/// <summary>
/// Float maths.
/// </summary>
public static class Mathf
{
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Floor(float f) => (float)Math.Floor(f);
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

/// <summary>
/// Prints a line a message.
/// </summary>
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

/// <summary>
/// Quit raises quitting, on which the start ends.
/// </summary>
public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}

/// <summary>
/// Whether the mouse cursor shows.
/// </summary>
public static class Cursor
{
    public static bool visible = true;
}

/// <summary>
/// Marks a field that the inspector sets.
/// </summary>
public class SerializeField : Attribute
{
}

/// <summary>
/// Spaces fields in the inspector.
/// </summary>
public class SpaceAttribute : Attribute
{
}
