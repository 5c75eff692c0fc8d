// Stand-in for the Unity engine (UnityEngine): the player loop, scene loading and the small host API that the
// console host (example/) uses in place of the editor and the phone: scene builders, frames, taps, pause/quit,
// prefabs, the PlayerPrefs file and screen points. Not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static List<KeyValuePair<AsyncOperation, Action>> operations = new List<KeyValuePair<AsyncOperation, Action>>();
        internal static bool building;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();
        static string pendingLoad;
        static Vector2? pendingTap;

        /// <summary>Registers the code that builds a scene, as the editor's saved scene would hold it.</summary>
        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>Names the file PlayerPrefs is loaded from and written to.</summary>
        public static string PrefsFile { set { PlayerPrefs.Open(value); } }

        /// <summary>A GameObject kept out of the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            MakePrefab(g);
            return g;
        }

        /// <summary>Where the object stands on the screen of the main camera.</summary>
        public static Vector3 ScreenPoint(GameObject g) { return Camera.main.WorldToScreenPoint(g.transform.position); }

        /// <summary>The scene object of that name, active or not.</summary>
        public static GameObject Named(string name) { return objects.FirstOrDefault(g => g.name == name); }

        /// <summary>A finger tap at a screen point, seen by the next frame.</summary>
        public static void Tap(Vector2 screenPoint) { pendingTap = screenPoint; }

        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void Quit() { Broadcast("OnApplicationQuit", null); }

        /// <summary>A fresh engine: no objects, clock at zero, empty PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed) Kill(g);
            objects.Clear(); destroys.Clear(); operations.Clear(); overlaps.Clear();
            pendingLoad = null; pendingTap = null;
            Time.time = 0f; Time.timeScale = 1f; Time.frameCount = 0;
            PlayerPrefs.Open(null);
            Application.loadedLevelName = "";
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.Set(pendingTap);
            if (pendingTap.HasValue)
            {
                RaycastHit hit;
                // Only OnMouseDown is sent, to the nearest object hit; no OnMouseUp or
                // OnMouseUpAsButton ever follows, unlike Unity.
                if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(pendingTap.Value), out hit))
                    hit.collider.gameObject.SendMessage("OnMouseDown");
                pendingTap = null;
            }
            MonoBehaviour[] all = Behaviours().ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.live || mb.started || !mb.go.activeInHierarchy) continue;
                mb.started = true;
                IEnumerator r = Call(mb, "Start", null) as IEnumerator;
                if (r != null) mb.StartCoroutine(r);
            }
            // Unity also calls FixedUpdate from its physics step and LateUpdate after Update; Step
            // calls neither.
            foreach (MonoBehaviour mb in all)
                if (mb.live && mb.started && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "Update", null);
            foreach (MonoBehaviour mb in all)
            {
                foreach (object[] i in mb.invokes.ToArray())
                {
                    if (mb.destroyed || (float)i[1] > Time.time || !mb.invokes.Contains(i)) continue;
                    if ((float)i[2] > 0f) i[1] = (float)i[1] + (float)i[2]; else mb.invokes.Remove(i);
                    Call(mb, (string)i[0], null);
                }
                foreach (Coroutine c in mb.routines.ToArray())
                    if (!mb.destroyed && mb.routines.Contains(c) && Ready(c)) Resume(c);
            }
            // Trigger messages come after Update, invokes and coroutines, whereas Unity sends them
            // from its physics step before Update. Only OnTriggerEnter exists, with no
            // OnTriggerStay or OnTriggerExit. Two overlapping spheres qualify without any
            // Rigidbody, which Unity requires.
            Triggers();
            Camera.current = Camera.main;
            // OnWillRenderObject goes to every live behaviour on an active object, with or without
            // a renderer and whether or not it is in view. Unity sends it only for objects with a
            // visible renderer, once per camera.
            foreach (MonoBehaviour mb in Behaviours().ToArray())
                if (mb.live && mb.go.activeInHierarchy) Call(mb, "OnWillRenderObject", null);
            Camera.current = null;
            foreach (var op in operations.ToArray())
            {
                if (op.Key.frame >= Time.frameCount) continue;
                operations.Remove(op);
                if (op.Value != null) op.Value();
                op.Key.isDone = true;
            }
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                Load(name);
            }
            foreach (var d in destroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                destroys.Remove(d);
                if (d.Key) Kill(d.Key);
            }
            // A tap lasts exactly one frame in phase Began and then disappears. In Unity the same
            // touch would go on to Ended, with Moved or Stationary frames possibly in between.
            Input.Set(null);
        }

        internal static void LoadLevel(string name) { pendingLoad = name; }

        /// <summary>Destroys every object not kept with DontDestroyOnLoad, then builds the named scene.</summary>
        internal static void Load(string name)
        {
            foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) Kill(g);
            Application.loadedLevelName = name;
            int first = objects.Count;
            building = true;
            try
            {
                Action build;
                if (builders.TryGetValue(name, out build)) build();
                else Console.WriteLine("[scene] no scene named " + name + ": an empty scene is loaded");
            }
            finally { building = false; }
            foreach (GameObject g in objects.Skip(first).Where(o => o.transform.parent == null).ToArray())
                if (g.activeInHierarchy) Activate(g);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject d in Tree(c.gameObject)) yield return d;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed);
        }

        internal static IEnumerable<Object> Find(Type type)
        {
            if (type == typeof(GameObject)) return objects.Where(g => g.activeInHierarchy).ToArray();
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        internal static void MakePrefab(GameObject g)
        {
            foreach (GameObject d in Tree(g)) { d.prefab = true; objects.Remove(d); }
        }

        internal static void Changed(GameObject g, bool wasActive)
        {
            if (g.prefab || building || wasActive == g.activeInHierarchy) return;
            if (wasActive) Deactivate(g); else Activate(g);
        }

        internal static void Activate(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                if (g.activeInHierarchy) Wake(mb);
            foreach (Transform c in g.transform.children.ToArray())
                if (c.gameObject.activeSelf && g.activeInHierarchy) Activate(c.gameObject);
        }

        static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
            {
                mb.routines.Clear();
                if (mb.live) Enable(mb, false);
            }
            foreach (Transform c in g.transform.children.ToArray()) Deactivate(c.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) Enable(mb, true);
        }

        internal static void Enable(MonoBehaviour mb, bool on)
        {
            if (mb.live == on) return;
            mb.live = on;
            Call(mb, on ? "OnEnable" : "OnDisable", null);
        }

        static void Kill(Object o)
        {
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform c in g.transform.children.ToArray()) Kill(c.gameObject);
                foreach (Component c in g.components.ToArray()) Kill(c);
                g.transform.SetParentKeepLocal(null);
                objects.Remove(g);
                g.destroyed = true;
                return;
            }
            Component comp = (Component)o;
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null)
            {
                if (mb.live) Enable(mb, false);
                if (mb.awoken) Call(mb, "OnDestroy", null);
                mb.routines.Clear();
                mb.invokes.Clear();
            }
            comp.destroyed = true;
            if (!(comp is Transform)) comp.go.components.Remove(comp);
        }

        static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour mb in Behaviours().ToArray())
                if (mb.live && mb.go.activeInHierarchy) Call(mb, message, value);
        }

        static bool Ready(Coroutine c)
        {
            if (c.frame >= Time.frameCount) return false;
            if (c.wait is float) return Time.time >= (float)c.wait;
            if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
            if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
            return true;
        }

        internal static void Resume(Coroutine c)
        {
            MonoBehaviour owner = Behaviours().FirstOrDefault(m => m.routines.Contains(c));
            bool more;
            try { more = c.routine != null && c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                c.done = true;
                if (owner != null) owner.routines.Remove(c);
                return;
            }
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            c.wait = w != null ? (object)(Time.time + w.seconds) : c.routine.Current;
            c.frame = Time.frameCount;
        }

        static void Triggers()
        {
            SphereCollider[] cs = Find(typeof(SphereCollider)).Cast<SphereCollider>().Where(c => c.enabled).ToArray();
            for (int i = 0; i < cs.Length; i++)
                for (int j = i + 1; j < cs.Length; j++)
                {
                    SphereCollider a = cs[i], b = cs[j];
                    var pair = Tuple.Create<Collider, Collider>(a, b);
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.worldCenter, b.worldCenter) < a.worldRadius + b.worldRadius)
                    {
                        if (!overlaps.Add(pair)) continue;
                        if (!a.destroyed) a.gameObject.SendMessage("OnTriggerEnter", b);
                        if (!b.destroyed) b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                    else overlaps.Remove(pair);
                }
        }

        /// <summary>Calls a message by name; optional parameters take their defaults. Errors are logged, as Unity does.</summary>
        internal static object Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                object v = i == 0 ? value : null;
                if (v == null) args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (t.IsValueType ? Activator.CreateInstance(t) : null);
                else if (t.IsInstanceOfType(v)) args[i] = v;
                else if (t == typeof(string[])) args[i] = v.ToString().Split(' ');
                else args[i] = Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            methods[key] = m;
            return m;
        }

        /// <summary>Deep copy of a GameObject, its children and its components' fields; references inside the copy are remapped.</summary>
        internal static Object Clone(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (var kv in map.ToArray())
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            if (!building && copy.activeInHierarchy) Activate(copy);
            return map.ContainsKey(original) ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.SetParentKeepLocal(parent);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            // Every instance field is copied, private and non-serialized ones included, whereas
            // Unity's Instantiate copies only serialized fields. Lists, dictionaries and arrays of
            // non-Object elements are shared by reference with the original instead of being
            // duplicated.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    Object o = v as Object;
                    Array a = v as Array;
                    if (o != null && map.ContainsKey(o)) v = map[o];
                    else if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++)
                        {
                            Object e = b.GetValue(i) as Object;
                            if (e != null && map.ContainsKey(e)) b.SetValue(map[e], i);
                        }
                        v = b;
                    }
                    f.SetValue(to, v);
                }
        }
    }
}
