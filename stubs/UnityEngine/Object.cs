// A plain stand-in for the Unity engine: objects, the scene they live in, components and transforms.
// It simulates no physics and renders nothing; the host builds each scene with new GameObject and
// AddComponent, and sets public fields as the Inspector would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        // As in Unity, a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) ? (object)a == b : !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return Alive(obj);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            // Destruction takes effect at once here and no OnDestroy is sent, whereas Unity
            // destroys at the end of the frame and calls OnDestroy on the scripts.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                foreach (var component in go.components)
                {
                    component.destroyed = true;
                }
                go.transform.Detach();
                GameObject.scene.Remove(go);
            }
            else
            {
                var component = (Component)obj;
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var component = target as Component;
            (component != null ? component.gameObject : (GameObject)target).kept = true;
        }

        // The live objects: every GameObject active in the hierarchy and its components.
        static IEnumerable<Object> Live()
        {
            return GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.Prepend<Object>(go)).ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Live().Where(type.IsInstanceOfType).ToArray();
            var typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Live().OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Live().OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool activeSelf = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity's Find also takes a path with slashes.
            return scene.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, while Unity would also send OnEnable or OnDisable to the
            // scripts.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Scene.Step here, while Unity calls it during AddComponent
            // on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method of that name, public or private, on every script of the object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                script.Receive(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Receive(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A missing method is skipped silently here, while Unity's SendMessage logs an error
            // when no script on the object has it.
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public int childCount => children.Count;

        // A child follows its parent's position and scale.
        public Vector3 position
        {
            // Parent rotation is ignored here, unlike Unity, which turns the child's offset with
            // it.
            get { return parent == null ? localPosition : parent.position + Times(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Over(value - parent.position, parent.lossyScale); }
        }

        internal Vector3 lossyScale => parent == null ? localScale : Times(parent.lossyScale, localScale);

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                Detach();
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        internal void Detach()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = null;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string childName)
        {
            // Only direct children with an exact name match here, while Unity also accepts a path
            // such as a/b.
            return children.FirstOrDefault(child => child.name == childName);
        }

        static Vector3 Times(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Over(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
    }
}
