// Stand-in for the Unity engine: only the members this project calls, and PlayerLoop,
// which runs a frame of the scene's behaviours as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    //A copy of the prefab's components in a new active object, woken at once
    public static GameObject Instantiate(GameObject original)
    {
        // Unlike Unity, which copies the whole hierarchy along with its transform, the copy here
        // gets a fresh Transform and no children, and each other component is a shallow copy.
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        foreach (var c in original.components.Where(c => !(c is Transform)))
        {
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        PlayerLoop.Wake(copy);
        return copy;
    }

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool kept;//kept across scene loads
    public readonly List<Component> components = new List<Component>();
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// This only sets the flag. Unity sends OnEnable and OnDisable when an object turns on or off;
    /// this stub sends neither, and Awake waits for the next frame's Wake.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value)
    {
        foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Send(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public Vector3 position, localPosition;
    public Quaternion localRotation;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Unlike Unity, the old parent keeps this transform in its children list, and a null parent
    /// throws here where Unity would move the object to the root.
    /// </summary>
    public void SetParent(Transform value) => (parent = value).children.Add(this);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awake, started;

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        PlayerLoop.invokes.Add(new PlayerLoop.Invocation { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
    public void CancelInvoke() => PlayerLoop.invokes.RemoveAll(i => i.behaviour == this);

    internal object Send(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class AudioSource : Behaviour
{
    public float volume = 1;
    public bool mute;
    public void PlayOneShot(AudioClip clip)
    {
        if (!mute) Debug.Log(gameObject.name + " plays " + clip.name);
    }
}

public class LineRenderer : Component
{
    public Vector3[] points = new Vector3[0];
    public void SetVertexCount(int count) => Array.Resize(ref points, count);
    public void SetPosition(int index, Vector3 position) => points[index] = position;
}

public class Collider : Component { }
public class Sprite : Object { }
public class AudioClip : Object { }
public class HideInInspector : Attribute { }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}

public struct Quaternion
{
    public Vector3 eulerAngles;//kept as given
    public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}

public static class Random
{
    static readonly System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static float time, deltaTime, timeScale = 1;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Settings live in memory only, unlike Unity's PlayerPrefs, which saves them to disk.
    /// </summary>
    static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
    public static int GetInt(string key, int defaultValue) => (int)prefs.GetValueOrDefault(key, defaultValue);
    public static float GetFloat(string key, float defaultValue) => (float)prefs.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public class AsyncOperation
{
    internal int level;
    public float progress;
    public bool isDone => progress >= 1;
}

public static class Application
{
    public static int loadedLevel;
    public static bool quit;//set by Quit, for the host

    public static void Quit() => quit = true;

    //Unloads the scene but the objects kept by DontDestroyOnLoad; the host lays out the next
    public static void LoadLevel(int index)
    {
        // Unlike Unity, which finishes a LoadLevel at the end of the frame and also sends
        // OnDestroy, this removes the objects at once and sends only OnDisable.
        foreach (var o in PlayerLoop.objects.Where(o => !o.kept).ToList())
        {
            foreach (var b in o.components.OfType<MonoBehaviour>())
                if (b.awake && b.enabled && o.activeInHierarchy) b.Send("OnDisable");
            PlayerLoop.objects.Remove(o);
        }
        PlayerLoop.invokes.RemoveAll(i => !PlayerLoop.objects.Contains(i.behaviour.gameObject));
        PlayerLoop.coroutines.RemoveAll(c => !PlayerLoop.objects.Contains(c.behaviour.gameObject));
        PlayerLoop.loading = null;
        loadedLevel = index;
    }

    public static AsyncOperation LoadLevelAsync(int index) => PlayerLoop.loading = new AsyncOperation { level = index };
}

//The engine's frame: Awake and OnEnable, Start, Update, invokes, coroutines, then the scene loading
public static class PlayerLoop
{
    public class Invocation { public MonoBehaviour behaviour; public string method; public float due, rate; }

    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Invocation> invokes = new List<Invocation>();
    internal static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
    internal static AsyncOperation loading;

    //Back to a new start: no objects, no saved settings
    public static void Reset()
    {
        objects.ForEach(o => o.kept = false);
        Application.LoadLevel(0);
        Application.quit = false;
        PlayerPrefs.DeleteAll();
        Time.time = 0;
        Time.timeScale = 1;
    }

    internal static void Wake(GameObject o)
    {
        foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
        {
            b.awake = true;
            b.Send("Awake");
            if (b.enabled) b.Send("OnEnable");
        }
    }

    static List<MonoBehaviour> Running() =>
        objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awake && b.enabled).ToList();

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        objects.Where(o => o.activeInHierarchy).ToList().ForEach(Wake);
        foreach (var b in Running().Where(b => !b.started))
        {
            b.started = true;
            if (b.Send("Start") is IEnumerator routine && routine.MoveNext()) coroutines.Add((b, routine));
        }
        foreach (var b in Running()) b.Send("Update");
        foreach (var i in invokes.ToList())
            for (; i.due <= Time.time && invokes.Contains(i); i.due += i.rate) i.behaviour.Send(i.method);
        foreach (var c in coroutines.ToList())
            if (!(c.routine.Current is AsyncOperation wait && !wait.isDone) && !c.routine.MoveNext()) coroutines.Remove(c);
        if (loading != null && (loading.progress = Math.Min(1, loading.progress + seconds)) >= 1) Application.LoadLevel(loading.level);
    }
}
