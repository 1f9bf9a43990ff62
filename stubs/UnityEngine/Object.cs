// Stand-in for the Unity engine: objects, components, transforms and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Doomed, m_Destroyed;

        public string name { get; set; }

        public override string ToString()
        {
            return name;
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        /// <summary>
        /// Only a GameObject can be copied: the cast throws for a component, which Unity's
        /// Instantiate accepts and clones along with its object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone((GameObject)original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.rotation = from.rotation;
            to.localScale = from.localScale;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
                }
            }
            foreach (Transform child in from.m_Children)
            {
                Clone(child.gameObject, map).transform.SetParent(to, false);
            }
            return copy;
        }

        // Fields that point inside the cloned hierarchy are pointed at the copy.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    f.SetValue(to, value is Object o && map.TryGetValue(o, out Object inside) ? inside : value);
                }
            }
        }

        // Carried out at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects are marked, so a component passed here stays alive. Unity removes
            // that component from its object.
            if (obj is GameObject go)
            {
                go.m_Doomed = true;
                foreach (Transform child in go.transform.m_Children)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.s_All)
            {
                if (!go.m_Doomed && go.activeInHierarchy)
                {
                    found.AddRange(go.m_Components.FindAll(c => c is T).ConvertAll(c => (T)c));
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> s_All = new List<GameObject>();
        internal List<Component> m_Components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            s_All.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes. No OnEnable or OnDisable is sent, and scripts on an object
            // turned on here get Awake at the next Engine.Frame, whereas Unity sends these at
            // once.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }
    }

    public class Component : Object
    {
        internal bool m_Awoken, m_Started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    // Children follow their parent's position; rotation and scale are not passed down.
    public class Transform : Component
    {
        internal List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return (object)parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = (object)parent == null ? value : value - parent.position; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public Transform Find(string name)
        {
            // Only direct children are searched, by exact name. Unity's Find also takes a
            // slash-separated path down the hierarchy.
            return m_Children.Find(c => c.gameObject.name == name);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.m_Children.Remove(this);
            parent = newParent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Rotate(float x, float y, float z)
        {
            rotation = rotation * Quaternion.Euler(x, y, z);
        }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }
    }
}
