// Stand-in for the Unity engine, which can't run here. It holds only the members that the
// project's scripts call, and the engine's own part that makes them run: components are added to
// a GameObject and woken, destroyed components leave it, and a Material keeps the properties set
// on it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Takes a component off its GameObject.</summary>
        public static void Destroy(Object obj)
        {
            // Only a component leaves its GameObject here, and it leaves at once; Unity also
            // destroys GameObjects and other objects, and holds back the actual destruction until
            // after the current Update loop.
            if (obj is Component component && component.owner != null)
            {
                component.owner.components.Remove(component);
                component.owner = null;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Creates the component and calls its Awake, as the engine does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.owner = this;
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
    }

    public class MonoBehaviour : Component
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            // Writes to the console with a "Warning: " prefix in this stub, while Unity adds a
            // warning entry to its own log.
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }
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

        public static Color white => new Color(1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f);

        /// <summary>Blends from a to b, with t clamped to 0..1.</summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public override string ToString()
        {
            return $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";
        }
    }

    /// <summary>
    /// A material is made with the property names that its shader declares, and keeps the values
    /// set on it.
    /// </summary>
    public class Material : Object
    {
        private readonly HashSet<string> shaderProperties;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <param name="shaderProperties">The property names that the material's shader declares.</param>
        public Material(params string[] shaderProperties)
        {
            // Built from a list of property names in this stub, unlike Unity, where a Material
            // comes from a Shader or another Material and HasProperty asks that shader.
            this.shaderProperties = new HashSet<string>(shaderProperties);
        }

        public bool HasProperty(string name)
        {
            return shaderProperties.Contains(name);
        }

        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }

        public Color GetColor(string name) { return Get<Color>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
        public Vector4 GetVector(string name) { return Get<Vector4>(name); }

        private T Get<T>(string name)
        {
            return values.TryGetValue(name, out object value) && value is T found ? found : default(T);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Drops min and max in this stub, unlike Unity, whose RangeAttribute keeps them in public
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class HelpURLAttribute : Attribute
    {
        public HelpURLAttribute(string url)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
