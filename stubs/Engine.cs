// Stand-in for the Unity engine (UnityEngine), which no registry serves: the scene's objects, their
// components and scripts, prefabs, and the frame loop that calls the scripts, with nothing drawn.
// Host is for the program that plays Unity's part: it registers and loads scenes, runs frames and
// turns clicks and hovers into mouse messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Copies the hierarchy and its components' fields; references inside it point at the copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Host.Copy(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                // Fields are copied below along with private ones. Unity's Instantiate carries
                // over only serialized fields, so a private, unserialized field keeps its value
                // here but starts from its initial value there.
                if (pair.Key is Component from && !(from is Transform)) { Host.CopyFields(from, (Component)pair.Value, map); }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Refresh(copy);
            return copy;
        }

        // The object goes at the end of the frame, or t seconds of game time later.
        public static void Destroy(Object obj, float t = 0f) { Host.destroys.Add(new KeyValuePair<Object, float>(obj, t)); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.All().SelectMany(g => g.components.OfType<T>()).Where(c => c != null).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab;
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) { return; }
            active = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) { if (c is T found && !c.destroyed) { return found; } }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Host.Refresh(this);
            return c;
        }

        // Active objects only, children included.
        public static GameObject Find(string name) { return Host.All().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// A tag with no object gives an empty array here. In Unity, a tag that is not defined in
        /// the project throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.All().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) { return; }
                isEnabled = value;
                Host.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;
        internal readonly List<Routine> routines = new List<Routine>();

        // Runs to the first yield now, as Unity does.
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { steps = routine };
            if (r.Step()) { routines.Add(r); }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            routines.Add(new Routine { method = Host.Method(GetType(), methodName), wait = time, rate = repeatRate });
        }
    }

    // A coroutine, or a method called by name every rate seconds.
    internal class Routine
    {
        public IEnumerator steps;
        public MethodInfo method;
        public float wait, rate;
        public int frame = Time.frameCount;

        // False once the coroutine has ended.
        public bool Tick(MonoBehaviour owner)
        {
            wait -= Time.deltaTime;
            if (wait > 0f) { return true; }
            if (method == null) { return Step(); }
            Host.Invoke(owner, method);
            wait += rate;
            return true;
        }

        public bool Step()
        {
            try
            {
                if (!steps.MoveNext()) { return false; }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            // Only WaitForSeconds sets a wait here; any other yielded value waits one frame. Unity
            // gives WaitUntil, WaitForEndOfFrame and yielded Coroutines their own timing.
            wait = steps.Current is WaitForSeconds w ? w.seconds : 0f;
            return true;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // A world position here adds only the parent's position. Unity also applies the
            // parent's rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // Keeps the local position.
        public void SetParent(Transform newParent)
        {
            // Unity's SetParent(parent) keeps the world position by default, while this one keeps
            // the local position, so a reparented object moves with its new parent.
            if (parent == null) { Host.roots.Remove(gameObject); } else { parent.children.Remove(this); }
            parent = newParent;
            if (newParent == null) { Host.roots.Add(gameObject); } else { newParent.children.Add(this); }
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }

    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneName, nextScene;
        internal static bool building, mouseClicked, mouseDown, pointerOverUI;

        public static void Register(string name, Action build) { scenes[name] = build; }

        // Takes a built object out of the scene: a template for Instantiate, never updated or found.
        public static GameObject Prefab(GameObject template)
        {
            roots.Remove(template);
            template.prefab = true;
            return template;
        }

        internal static void LoadLater(string name)
        {
            if (scenes.ContainsKey(name)) { nextScene = name; }
            else { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered"); }
        }

        // Swaps the scene now: the builder makes its objects, then they wake as a loaded scene does.
        public static void Load(string name)
        {
            foreach (GameObject g in roots.ToList()) { DestroyNow(g); }
            destroys.Clear();
            sceneName = name;
            nextScene = null;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject g in roots.ToList()) { Refresh(g); }
            Console.WriteLine("Scene: " + name);
        }

        // One frame of the given length in real time.
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            mouseDown = mouseClicked;
            mouseClicked = false;
            List<MonoBehaviour> scripts = All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts)
            {
                if (s.live && !s.started) { s.started = true; Call(s, "Start"); }
            }
            foreach (MonoBehaviour s in scripts) { if (s.live && s.started) { Call(s, "Update"); } }
            foreach (MonoBehaviour s in scripts)
            {
                foreach (Routine r in s.routines.ToList())
                {
                    if (!s.gameObject.activeInHierarchy) { break; }
                    if (r.frame != Time.frameCount && !r.Tick(s)) { s.routines.Remove(r); }
                }
            }
            List<Object> due = destroys.Where(d => d.Value <= 0f).Select(d => d.Key).ToList();
            destroys = destroys.Where(d => d.Value > 0f).Select(d => new KeyValuePair<Object, float>(d.Key, d.Value - Time.deltaTime)).ToList();
            foreach (Object o in due) { DestroyNow(o); }
            if (nextScene != null) { Load(nextScene); }
        }

        // A click on a Button calls its onClick, unless it is locked; on any other object OnMouseDown.
        // A click on nothing is the mouse press alone.
        public static void Click(GameObject target)
        {
            mouseClicked = true;
            pointerOverUI = target != null && target.GetComponent<UIBehaviour>() != null;
            if (target == null) { return; }
            UI.Button button = target.GetComponent<UI.Button>();
            if (button == null) { Send(target, "OnMouseDown"); }
            else if (button.interactable) { button.onClick.Invoke(); }
        }

        public static void Hover(GameObject target)
        {
            pointerOverUI = target.GetComponent<UIBehaviour>() != null;
            Send(target, "OnMouseEnter");
        }

        public static void Leave(GameObject target) { Send(target, "OnMouseExit"); }

        static void Send(GameObject target, string message)
        {
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList()) { if (m.live) { Call(m, message); } }
        }

        // The active objects of the scene, parents before children.
        internal static IEnumerable<GameObject> All()
        {
            var stack = new Stack<GameObject>(Enumerable.Reverse(roots.Where(g => g.active)));
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                yield return g;
                foreach (Transform child in Enumerable.Reverse(g.transform.children)) { if (child.gameObject.active) { stack.Push(child.gameObject); } }
            }
        }

        // Awake the first time an object is active in the scene; OnEnable and OnDisable as a script
        // goes live or stops; an object made inactive loses its coroutines.
        internal static void Refresh(GameObject g)
        {
            if (building) { return; }
            bool active = g.activeInHierarchy;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => !m.destroyed).ToList())
            {
                if (active && !m.awake) { m.awake = true; Call(m, "Awake"); }
                bool live = active && m.enabled && m.awake;
                if (live != m.live) { m.live = live; Call(m, live ? "OnEnable" : "OnDisable"); }
                if (!active) { m.routines.Clear(); }
            }
            foreach (Transform child in g.transform.children.ToList()) { Refresh(child.gameObject); }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) { return; }
            o.destroyed = true;
            if (o is MonoBehaviour m) { m.live = false; m.routines.Clear(); }
            if (!(o is GameObject g)) { return; }
            foreach (Component c in g.components) { DestroyNow(c); }
            foreach (Transform child in g.transform.children.ToList()) { DestroyNow(child.gameObject); }
            if ((object)g.transform.parent == null) { roots.Remove(g); } else { g.transform.parent.children.Remove(g.transform); }
        }

        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, active = source.active };
            g.transform.SetParent(parent);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.rotation = source.transform.rotation;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) { Copy(child.gameObject, g.transform, map); }
            return g;
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) { continue; }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object inside)) { value = inside; }
                    else if (value is Object[] items)
                    {
                        var array = (Object[])items.Clone();
                        for (int i = 0; i < array.Length; i++) { if ((object)array[i] != null && map.TryGetValue(array[i], out Object item)) { array[i] = item; } }
                        value = array;
                    }
                    f.SetValue(to, value);
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            return method;
        }

        static void Call(MonoBehaviour m, string name)
        {
            MethodInfo method = Method(m.GetType(), name);
            if (method != null) { Invoke(m, method); }
        }

        // An exception in a script is logged and the frame goes on.
        internal static void Invoke(MonoBehaviour m, MethodInfo method)
        {
            try { method.Invoke(m, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
