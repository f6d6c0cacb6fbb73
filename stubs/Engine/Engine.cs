// Stand-in for the game engine's player loop (not the engine): it keeps the live objects, sends
// the lifecycle messages (Awake, Start, FixedUpdate, Update), steps coroutines, clones objects
// for Instantiate, destroys at the end of a frame and swaps scenes through the builders that the
// host registers (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> buildOrder = new List<string>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string pendingScene;
        internal static bool building;

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> Live() { return objects.FindAll(go => !go.destroyed); }

        // Messages are found by name, private ones included, as the engine finds them.
        internal static MethodInfo Find(Type type, string name, int arguments)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == arguments)
                        return m;
            return null;
        }

        // A script's exception is logged and the frame goes on, as in the engine.
        internal static bool Call(Component target, string what, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                EngineHost.Errors.Add(target.GetType().Name + "." + what + ": " + e.GetType().Name + ": " + e.Message);
                return false;
            }
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), message, args.Length);
            if (m != null)
                Call(target, message, () => m.Invoke(target, args));
        }

        internal static void Send(GameObject go, string message, params object[] args)
        {
            if (go.activeInHierarchy)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour)
                        Send(c, message, args);
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                Awake(c);
            foreach (Transform child in go.transform.children.ToArray())
                AwakeHierarchy(child.gameObject);
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.enabled && mb.awoken)
                            running.Add(mb);
                    }
            return running;
        }

        static bool StillRunning(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        internal static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in Running())
                if (!mb.started && StillRunning(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame, just before Update, whatever deltaTime is,
            // whereas Unity runs it zero or more times per frame on its own fixed timestep.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour mb in Running())
                    if (mb.started && StillRunning(mb))
                        Send(mb, message);
            foreach (GameObject go in Live())
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null)
                        continue;
                    if (!go.activeInHierarchy)
                        mb.coroutines.Clear();
                    foreach (Coroutine routine in mb.coroutines.ToArray())
                        if (routine.Ready && !mb.destroyed)
                            routine.Step(mb);
                    mb.coroutines.RemoveAll(r => r.done);
                }

            EndOfFrame();
            Input.down.Clear();
        }

        internal static void EndOfFrame()
        {
            foreach (Object obj in destroyQueue.ToArray())
                DestroyNow(obj);
            destroyQueue.Clear();

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene, false);
            }
            // An async load moves at a fixed pace here rather than with real loading. From 0,
            // progress goes to 0.3, then 0.6, then is capped at 0.9 over the first three ends of
            // frame. The scene is built on the fourth, when progress becomes 1 and isDone true.
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    continue;
                }
                loads.Remove(op);
                LoadNow(op.scene, op.additive);
                op.progress = 1;
                op.isDone = true;
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the scripts destroyed here, unlike Unity,
        /// which sends them.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if ((object)go == null)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                Kill(c);
                return;
            }
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            Kill(go);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is MonoBehaviour)
                ((MonoBehaviour)obj).coroutines.Clear();
            GameObject go = obj as GameObject;
            if ((object)go == null)
                return;
            objects.Remove(go);
            foreach (Component c in go.components)
                Kill(c);
            foreach (Transform child in go.transform.children.ToArray())
                Kill(child.gameObject);
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < buildOrder.Count ? buildOrder[index] : "#" + index;
        }

        internal static void LoadNow(string scene, bool additive)
        {
            Action build;
            if (!builders.TryGetValue(scene, out build))
            {
                EngineHost.Errors.Add("Scene '" + scene + "' couldn't be loaded: no builder is registered for it");
                return;
            }
            if (!additive)
                foreach (GameObject go in Live())
                    if (go.transform.parent == null && !go.keptOnLoad)
                        DestroyNow(go);
            int first = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            EngineHost.CurrentScene = scene;
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        Awake(c);
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject clone = CloneObject(source, null, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                    if (pair.Key is Behaviour)
                        ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
                }
            building = wasBuilding;
            clone.name = source.name + "(Clone)";
            // The clone is always made active, even when the original was inactive, whereas in
            // Unity an inactive original gives an inactive clone.
            clone.activeSelfValue = true;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            AwakeHierarchy(clone);
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
                go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = go;
                    go.components.Add(copy);
                    map[c] = copy;
                }
            foreach (Transform child in source.transform.children)
                CloneObject(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Every instance field declared below MonoBehaviour or Component is copied, private and
        /// non-serialized ones included. Unity copies only serialized fields, so the other fields
        /// on its clone keep their initial values.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        // References into the cloned hierarchy point at the clone's parts; lists, arrays and
        // serializable classes are new copies.
        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            object mapped;
            if (map.TryGetValue(value, out mapped))
                return mapped;
            Type t = value.GetType();
            if (value is Object || t.IsValueType || value is string || value is Delegate)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CloneValue(item, map));
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(t, true);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            // Any other reference, such as a Dictionary or a class without [Serializable], is
            // shared by the original and the clone here, where Unity's clone would not carry it
            // over.
            return value;
        }
    }
}
