// A plain stand-in for Unity: no rendering, physics or devices; example/ and tests/ play the engine.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public static implicit operator bool(Object o) => o != null;
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public Scene scene = SceneManager.GetActiveScene();
    public Transform transform;

    public GameObject() => transform = AddComponent<Transform>();

    public Component AddComponent(Type type)
    {
        // Calls no Awake or OnEnable, unlike Unity, which runs them during AddComponent.
        components.Add((Component)Activator.CreateInstance(type));
        components[^1].gameObject = this;
        return components[^1];
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public void SendMessage(string name) => components.ToList().ForEach(c => c.GetType()
        .GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    public T GetComponentInParent<T>() where T : Component =>
        GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    public Component[] GetComponentsInChildren(Type type) => gameObject.components.Where(type.IsInstanceOfType)
        .Concat(transform.children.SelectMany(c => c.GetComponentsInChildren(type))).ToArray();
}

public class MonoBehaviour : Component;

// Just the yaw, in degrees.
public record struct Quaternion(float y)
{
    public static Quaternion identity => default;
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;

    public void SetParent(Transform newParent) => (parent = newParent).children.Add(this);

    public void SetPositionAndRotation(Vector3 p, Quaternion r) => (position, rotation) = (p, r);

    public void Rotate(Vector3 e) => Rotate(e.x, e.y, e.z);

    /// <summary>
    /// Only the yaw changes; x and z are ignored, unlike Unity.
    /// </summary>
    public void Rotate(float x, float y, float z) => rotation = new(rotation.y + y);

    public Vector3 TransformDirection(Vector3 d)
    {
        var (sin, cos) = MathF.SinCos(rotation.y * MathF.PI / 180);
        return new(d.x * cos + d.z * sin, d.y, d.z * cos - d.x * sin);
    }
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color clear => default;
}

public class Renderer : Component
{
    public Material material = new();
}

public class Material
{
    HashSet<string> keywords = new();
    Dictionary<string, Color> colors = new();

    public void EnableKeyword(string keyword) => keywords.Add(keyword);
    public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    public void SetColor(string name, Color color) => colors[name] = color;
    public Color GetColor(string name) => colors.GetValueOrDefault(name);
}

public class CharacterController : Component
{
    /// <summary>
    /// No gravity here, unlike Unity, which adds gravity and ignores the y speed.
    /// </summary>
    public void SimpleMove(Vector3 speed) => transform.position += speed * Time.deltaTime;
}

/// <summary>
/// Adds nothing, unlike Unity, which also adds the required component.
/// </summary>
public class RequireComponent : Attribute
{
    public RequireComponent(Type type)
    {
    }
}

public static class PlayerPrefs
{
    static Dictionary<string, string> saved = new();

    public static void SetString(string key, string value) => saved[key] = value;
    public static string GetString(string key) => saved.GetValueOrDefault(key, "");
    public static void DeleteAll() => saved.Clear();
}

public static class Input
{
    public static bool anyKey;
    public static Dictionary<string, float> axes = new();

    /// <summary>
    /// An axis never set reads 0, unlike Unity, which throws for an undefined axis.
    /// </summary>
    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
}

public static class Time
{
    public static float deltaTime;
}
