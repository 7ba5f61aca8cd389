// Stands in for the Unity engine: the scene's objects and components, with only the members the
// game calls. Host is not Unity's: through it the example starts a scene and runs frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj) => obj is not null && !obj.m_destroyed;

        // Fields that point inside the original point inside the clone.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = original.Clone(map);
            clone.name += "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var copy))
                            field.SetValue(component, copy);
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = Instantiate(original);
            clone.transform.position = position;
            clone.transform.parent = parent;
            return clone;
        }

        /// <summary>
        /// Removes the object and its children at once, where Unity waits until the frame ends.
        /// Anything that is not a GameObject, such as a component, is ignored, while Unity would
        /// remove it.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Remove();

        /// <summary>
        /// Gives objects in the order they were made, which Unity does not promise.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.s_all.Where(o => o.activeInHierarchy).SelectMany(o => o.m_components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> s_all = new List<GameObject>();
        internal List<Component> m_components = new List<Component>();

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            s_all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();

        // A Transform (or RectTransform) replaces the object's transform.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform newTransform)
            {
                m_components.Remove(transform);
                transform = newTransform;
            }
            m_components.Add(component);
            return component;
        }

        /// <summary>
        /// Matches the whole name only, while Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => s_all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name) { activeSelf = activeSelf };
            map[this] = clone;
            clone.m_components = m_components.Select(c => (Component)(map[c] = c.Copy(clone))).ToList();
            clone.transform = (Transform)map[transform];
            clone.transform.m_children = new List<Transform>();
            clone.transform.m_parent = null;
            transform.m_children.ForEach(child => child.gameObject.Clone(map).transform.parent = clone.transform);
            return clone;
        }

        internal void Remove()
        {
            transform.parent = null;
            transform.m_children.ToList().ForEach(child => child.gameObject.Remove());
            m_destroyed = true;
            m_components.ForEach(c => c.m_destroyed = true);
            s_all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool m_started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.m_started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        /// <summary>
        /// This is a plain world-space field, so moving a parent leaves its children where they
        /// were, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => m_parent;
            set
            {
                m_parent?.m_children.Remove(this);
                m_parent = value;
                value?.m_children.Add(this);
            }
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (var part in path.Split('/'))
            {
                found = found?.m_children.FirstOrDefault(c => c.gameObject.name == part);
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Always gives a zero Rect in this stub, while Unity gives the rectangle's real size.
        /// </summary>
        public Rect rect { get; }
    }

    public static class Host
    {
        public static void NewScene()
        {
            GameObject.s_all.Clear();
            Time.time = 0;
        }

        // Start once on each active script that has not started, then Update on each.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var script in scripts.Where(s => !s.m_started))
            {
                script.m_started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s && s.gameObject.activeInHierarchy))
            {
                Call(script, "Update");
            }
        }

        static void Call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }
}
