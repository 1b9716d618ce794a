// A stand-in for the Unity engine, written from what the scripts in src/ call: the objects of a
// scene, their components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }

        // Clones the object with its children and the serialized fields of its components; a field
        // that points into the original's own hierarchy points into the clone's.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var copies = new Dictionary<object, object>();
            GameObject clone = Clone((GameObject)original, null, copies);
            foreach (var pair in copies) {
                for (Type type = pair.Key.GetType(); type.IsSubclassOf(typeof(Component)); type = type.BaseType) {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute)) || field.IsDefined(typeof(SerializeField))) {
                            object value = field.GetValue(pair.Key);
                            field.SetValue(pair.Value, value is Object && copies.ContainsKey(value) ? copies[value] : value);
                        }
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> copies) {
            // The clone keeps the original's name, unlike Unity, which appends "(Clone)".
            var clone = new GameObject(original.name);
            clone.tag = original.tag;
            clone.transform.parent = parent;
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            foreach (Component component in original.components) {
                if (!(component is Transform)) {
                    copies[component] = clone.AddComponent(component.GetType());
                }
            }
            foreach (Transform child in original.transform) {
                Clone(child.gameObject, clone.transform, copies);
            }
            return clone;
        }

        public static void Destroy(Object obj) {
            // Only a GameObject is accepted here, and a component throws on the cast, unlike
            // Unity, which destroys the component.
            Engine.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object {
        /// <summary>
        /// Any string can be set as a tag here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in components) {
                if (component is T) {
                    return (T)component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public bool CompareTag(string tag) {
            return this.tag == tag;
        }

        public static GameObject Find(string name) {
            return Engine.scene.Find(obj => obj.name == name);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    // A 2D transform: the world position is the parent's plus the local offset, and the rotation is
    // about z only.
    public class Transform : Component, IEnumerable {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform _parent;
        List<Transform> children = new List<Transform>();

        public Transform parent {
            get { return _parent; }
            set {
                if (_parent != null) {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value != null) {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position {
            // Only the parents' offsets are summed, unlike Unity, which also applies the parents'
            // scale and rotation.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // Moves along the object's own axes, turned by its rotation.
        public void Translate(Vector3 translation) {
            float rad = rotation.eulerAngles.z * Mathf.PI / 180;
            position += new Vector3(translation.x * Mathf.Cos(rad) - translation.y * Mathf.Sin(rad),
                                    translation.x * Mathf.Sin(rad) + translation.y * Mathf.Cos(rad),
                                    translation.z);
        }

        public void Rotate(float x, float y, float z) {
            rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(x, y, z));
        }

        public IEnumerator GetEnumerator() {
            return children.GetEnumerator();
        }
    }
}
