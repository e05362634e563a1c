// Stand-in of the Unity engine (not the engine): objects, components and copying, with the members
// that src/ calls and what the host needs to build a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            return original is GameObject prefab ? Instantiate(original, prefab.transform.position, prefab.transform.rotation) : (T)original.MemberwiseClone();
        }

        // A copy of a GameObject is a new object of the scene, named as the engine names it, whose
        // components refer to the copy where the original's referred to the original.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = (GameObject)source.MemberwiseClone();
            copy.name = source.name + "(Clone)";
            copy.components = new List<Component>();
            Dictionary<object, object> own = new Dictionary<object, object> { [source] = copy };
            foreach (Component component in source.components)
            {
                Component copied = (Component)component.MemberwiseClone();
                copied.gameObject = copy;
                copy.components.Add(copied);
                own[component] = copied;
            }
            copy.transform = (Transform)own[source.transform];
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component copied in copy.components)
            {
                for (Type type = copied.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(copied);
                        if (value != null && own.TryGetValue(value, out object mine))
                        {
                            field.SetValue(copied, mine);
                        }
                    }
                }
            }
            PlayerLoop.scene.Add(copy);
            return (T)(Object)copy;
        }

        public static implicit operator bool(Object o) => o is not null;
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        // Active itself and under active parents.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A new object is part of the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return PlayerLoop.scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    // Positions and rotations are world ones: the parent only makes a child of an inactive object
    // inactive too.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Quaternion localRotation
        {
            get => rotation;
            set => rotation = value;
        }

        public Vector3 localEulerAngles => localRotation.eulerAngles;
    }

    public class Rigidbody : Component
    {
        private Vector3 move;

        public Vector3 position => transform.position;

        // Applied at the next physics step; a teleport of the transform in between is kept.
        public void MovePosition(Vector3 target)
        {
            move = target - position;
        }

        internal void Step()
        {
            transform.position = transform.position + move;
            move = Vector3.zero;
        }
    }

    // What the camera sees is set by the host.
    public class Renderer : Component
    {
        public bool isVisible = true;
        public Material material;
    }

    public class Collider : Component
    {
    }

    public class Material : Object
    {
        public Color color;
        public Vector2 mainTextureScale;
    }
}
