// Stand-in for the game engine's object model (not the engine): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform. It keeps the state that the scripts set and read; the
// lifecycle that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
                array.SetValue(found[i], i);
            return (Object[])array;
        }

        /// <summary>
        /// Gives the bare name, where Unity's ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.Register(this);
        }

        public GameObject() : this("New Game Object") { }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake is sent, and only to components never awoken, whereas Unity also sends
        /// OnEnable or OnDisable as the object turns on or off.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfValue = value;
            if (value && activeInHierarchy)
                Engine.AwakeHierarchy(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !Engine.building)
                Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T)
                    found.Add((T)(object)c);
            return found.ToArray();
        }

        // Only objects that are active in the hierarchy are searched, as the engine does.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>
        /// The whole name must match, whereas Unity also accepts a path with '/' between the names
        /// of parent and child.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Live())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that no object carries gives null in this stub, whereas Unity throws when the tag
        /// is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Live())
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Light light { get { return gameObject.light; } }
        public Animation animation { get { return gameObject.animation; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            c.Step(this);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName, 0).Invoke(this, null));
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        float resumeAt;
        int steppedFrame;
        internal bool done;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal bool Ready { get { return !done && Time.frameCount > steppedFrame && Time.time >= resumeAt; } }

        internal void Step(MonoBehaviour owner)
        {
            steppedFrame = Time.frameCount;
            if (!Engine.Call(owner, "coroutine", () => done = !routine.MoveNext()))
                done = true;
            // Any yield other than WaitForSeconds just waits one frame here, including a yielded
            // Coroutine, a nested IEnumerator or WaitForEndOfFrame. Unity waits for a yielded
            // coroutine to finish and resumes after WaitForEndOfFrame within the same frame.
            if (!done && routine.Current is WaitForSeconds)
                resumeAt = Time.time + ((WaitForSeconds)routine.Current).seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentValue != null)
                parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = p;
            rotation = r;
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * p; }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(target.position - position, worldUp);
        }
    }
}
