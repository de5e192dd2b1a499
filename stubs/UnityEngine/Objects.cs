// Stand-in for the Unity engine: objects, components, behaviours and transforms. Host runs their
// messages; this file keeps the scene's objects and their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.destroyed;
            var bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction here takes effect at once: the object compares equal to null and its
        /// components have gone through Host.Sleep before this call returns, whereas Unity delays
        /// the actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;

            var gameObject = obj as GameObject;
            if (gameObject != null)
                gameObject.DestroyTree();
            else if (obj is Component)
                ((Component)obj).Remove();
            else
                obj.destroyed = true;
        }

        // Copies the object with its children and components, field values included; references
        // into the copied tree point at the copies. The copy sits at the root and gets Awake.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = source.Copy(null, copies);

            foreach (var pair in copies.Where(p => p.Key is Component))
            {
                foreach (var field in Fields(pair.Value.GetType()))
                {
                    var value = field.GetValue(pair.Value) as Object;
                    if (!ReferenceEquals(value, null) && copies.ContainsKey(value))
                        field.SetValue(pair.Value, copies[value]);
                }
            }

            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            if (!Host.loading)
                Host.WakeTree(copy);

            return copies[original];
        }

        // The fields a script or an engine component declares, not the stand-in's own bookkeeping.
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            Host.objects.Add(this);
            transform = (Transform)Add(typeof(Transform), false);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T), true);
        }

        internal Component Add(Type type, bool fresh)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Host.components.Add(component);

            if (fresh && component is MonoBehaviour)
                Inspector.SetDefaults(component, 0);
            if (fresh && !Host.loading && activeInHierarchy)
                Host.Wake(component);

            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
            {
                foreach (var gameObject in child.gameObject.Tree())
                    yield return gameObject;
            }
        }

        // OnEnable and OnDisable follow each object whose active state in the hierarchy changes.
        public void SetActiveRecursively(bool state)
        {
            var changed = Tree().Where(o => o.activeInHierarchy != state).ToList();
            foreach (var gameObject in Tree())
                gameObject.activeSelf = state;

            foreach (var gameObject in changed.Where(o => o.activeInHierarchy == state))
            {
                foreach (var component in gameObject.components.ToArray())
                {
                    if (state)
                        Host.Wake(component);
                    else
                        Host.Sleep(component);
                }
            }
        }

        internal void DestroyTree()
        {
            transform.SetParent(null);
            foreach (var gameObject in Tree().ToList())
            {
                foreach (var component in gameObject.components.ToArray())
                    component.Remove();
                gameObject.destroyed = true;
                Host.objects.Remove(gameObject);
            }
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.activeSelf = activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copies[this] = copy;
            copies[transform] = copy.transform;

            foreach (var component in components.Where(c => !(c is Transform)))
            {
                var clone = copy.Add(component.GetType(), false);
                // Every instance field the script declares is copied, private and non-serialized
                // ones included, whereas Unity's Instantiate carries over only serialized fields.
                foreach (var field in Fields(component.GetType()))
                    field.SetValue(clone, field.GetValue(component));
                var behaviour = component as Behaviour;
                if (behaviour != null)
                    ((Behaviour)clone).isEnabled = behaviour.isEnabled;
                copies[component] = clone;
            }

            foreach (var child in transform.children.ToArray())
                child.gameObject.Copy(copy.transform, copies);

            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal void Remove()
        {
            Host.Sleep(this);
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (!gameObject.activeInHierarchy)
                    return;
                if (value)
                    Host.Wake(this);
                else
                    Host.Sleep(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnabledCalled;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Host.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // World positions add up the parents' positions.
        public Vector3 position
        {
            // Only the parents' positions are summed, and their rotation and scale are ignored,
            // unlike Unity. Take a parent at (10, 0, 0) turned 90 degrees about y and a child
            // whose local position is (0, 0, 5): this gives (10, 0, 5), where Unity gives (15, 0,
            // 0).
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // There is no setter here, whereas Unity's rotation can be assigned.
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                SetParent(value);
                position = world;
            }
        }

        internal void SetParent(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotation * Quaternion.Euler(eulerAngles);
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    // What Unity's inspector gives a script's public fields that the scene leaves empty.
    static class Inspector
    {
        static readonly Type[] Assets = { typeof(Texture), typeof(GUISkin), typeof(Font), typeof(Material), typeof(AudioClip) };

        internal static void SetDefaults(object target, int depth)
        {
            foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.IsInitOnly || field.GetValue(target) != null)
                    continue;
                var value = Default(field.FieldType, field.Name, depth);
                if (value != null)
                    field.SetValue(target, value);
            }
        }

        static object Default(Type type, string name, int depth)
        {
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            if (type == typeof(GUIStyle))
                return new GUIStyle { name = name };
            if (type == typeof(Texture))
                type = typeof(Texture2D);
            // Unassigned texture, skin, font, material and audio fields get a new placeholder
            // named after the field, whereas Unity leaves an unassigned asset reference null.
            if (Assets.Any(asset => asset.IsAssignableFrom(type)))
            {
                var placeholder = (Object)Activator.CreateInstance(type);
                placeholder.name = name;
                return placeholder;
            }
            if (depth > 3 || !type.IsClass || !type.IsDefined(typeof(SerializableAttribute), false) || type == typeof(string)
                || typeof(Object).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                return null;

            var value = Activator.CreateInstance(type);
            SetDefaults(value, depth + 1);
            return value;
        }
    }
}
