// Stand-in for Unity's UnityEngine, which is not rebuilt here: only the members that SolriTec, its example and the other stand-ins call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public string name { get; set; }

        /// <summary>
        /// Only null gives false in this stub, unlike Unity, where a destroyed object also converts
        /// to false.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return exists is not null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            // Only GameObject originals work here, and the copied components do not get Awake
            // called, unlike Unity's Instantiate.
            GameObject copy = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.components)
            {
                Component clone = (Component)Clone(component);
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy as T;
        }

        private static object Clone(object original)
        {
            object copy = MemberwiseCloneMethod.Invoke(original, null);
            foreach (FieldInfo field in original.GetType().GetFields())
            {
                object value = field.GetValue(original);
                if (value is not null and not string && field.FieldType.IsClass && field.FieldType.IsSerializable)
                {
                    field.SetValue(copy, Clone(value));
                }
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
        }

        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            componentType.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public sealed class AssetBundle : Object
    {
        private string[] contents;

        public static AssetBundle LoadFromFile(string path)
        {
            // Reads the file as plain text: the first word is the single asset name and the rest
            // are component type names, instead of a Unity bundle.
            return File.Exists(path) ? new AssetBundle { contents = File.ReadAllText(path).Trim().Split(' ') } : null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (contents[0] != name)
            {
                return null;
            }
            GameObject asset = new GameObject(Path.GetFileNameWithoutExtension(name));
            foreach (string componentType in contents.Skip(1))
            {
                asset.AddComponent(Type.GetType(componentType));
            }
            return asset as T;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            contents = null;
        }
    }
}
