// Stand-in for the Unity engine (a host, not rebuilt): Object and GameObject, with the lifecycle
// that Unity runs on them. Scenes are not built: a host makes the objects (see Host.cs).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed_;
        private string name_;

        public virtual string name { get { return name_; } set { name_ = value; } }

        /// <summary>
        /// Takes only a GameObject, and any other Object fails the cast here, while Unity can also
        /// copy a component or an asset.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return ((GameObject)original).Clone(null);
        }

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the copy's transform.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ((GameObject)original).Clone(position);
        }

        /// <summary>
        /// Destruction takes effect at once, unlike Unity, which waits for the end of the current
        /// frame; an Object that is neither a GameObject nor a Component is left as it is, while
        /// Unity destroys it too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject) ((GameObject)obj).DestroyTree();
            else if (obj is Component) ((Component)obj).DestroyComponent();
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = ReferenceEquals(a, null) || a.destroyed_;
            bool b_null = ReferenceEquals(b, null) || b.destroyed_;
            return a_null || b_null ? a_null == b_null : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares references only, so a destroyed object does not Equals null here, unlike Unity,
        /// whose Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene_ = new List<GameObject>();
        internal readonly List<Component> components_ = new List<Component>();
        private readonly bool asset_;
        private bool active_self_ = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        // An asset (a prefab) is never in the scene: it only serves as the original of copies.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            asset_ = asset;
            transform = new Transform();
            transform.gameObject_ = this;
            components_.Add(transform);
            if (!asset) scene_.Add(this);
        }

        public bool activeSelf { get { return active_self_; } }

        public bool activeInHierarchy
        {
            get { return !asset_ && !destroyed_ && active_self_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was_active = activeInHierarchy;
            active_self_ = value;
            if (was_active != activeInHierarchy) Host.Activate(this, !was_active);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components_)
                if (component is T) return (T)(object)component;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components_)
                if (component is T) found.Add((T)(object)component);
            foreach (Transform child in transform.children_)
                if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject_ = this;
            components_.Add(component);
            if (activeInHierarchy) Host.Wake(component);
            return component;
        }

        // Calls the method of that name on each component, as tk2d buttons and native plug-ins do.
        public void SendMessage(string method, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component component in components_.ToArray()) Host.Call(component, method, value);
        }

        // By name, or by an "A/B/C" path through the parents; active objects only.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in scene_)
                if (go.activeInHierarchy && go.Matches(path, path.Length - 1)) return go;
            return null;
        }

        private bool Matches(string[] path, int i)
        {
            if (name != path[i]) return false;
            if (i == 0) return true;
            return transform.parent != null && transform.parent.gameObject.Matches(path, i - 1);
        }

        internal GameObject Clone(Vector3? position)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = Copy(copies, null);
            copy.name = name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            // Fields that point into the original's hierarchy point into the copy's.
            foreach (KeyValuePair<object, object> pair in copies)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        object copied;
                        field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out copied) ? copied : value);
                    }
            }
            if (copy.activeInHierarchy) Host.Activate(copy, true);
            return copy;
        }

        private GameObject Copy(Dictionary<object, object> copies, Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active_self_ = active_self_;
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components_)
            {
                if (component is Transform) continue;
                Component twin = (Component)Activator.CreateInstance(component.GetType(), true);
                twin.gameObject_ = copy;
                copy.components_.Add(twin);
                copies[component] = twin;
            }
            foreach (Transform child in transform.children_) child.gameObject.Copy(copies, copy.transform);
            return copy;
        }

        internal void DestroyTree()
        {
            if (destroyed_) return;
            foreach (Transform child in transform.children_.ToArray()) child.gameObject.DestroyTree();
            foreach (Component component in components_.ToArray()) component.DestroyComponent();
            destroyed_ = true;
            transform.parent = null;
            scene_.Remove(this);
        }
    }
}
