// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a scene tree with activation, the Awake/Start/Update/
// OnDestroy lifecycle (run by Engine), deferred Destroy, Instantiate, Invoke and coroutines on the
// simulated clock, and layout rules 2-4 of README.md's Layout section (GetComponent adds a missing
// component, GetChild/Find add a missing child, Instantiate copies names, active states, component
// types and children).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public override string ToString() => $"{name} ({GetType().Name})";

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return (T)Instantiate((Object)original, parent, instantiateInWorldSpace);
        }

        public static Object Instantiate(Object original, Transform parent) => Instantiate(original, parent, false);

        /// <summary>
        /// instantiateInWorldSpace is ignored, since the clone is always parented with its local
        /// position kept. Unity, when given true, keeps the original's world position instead.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject clone = source.CloneDetached(source.name + "(Clone)");
            clone.transform.SetParent(parent, false);
            clone.MoveIntoScene();
            if (original is GameObject) return clone;
            return clone.GetComponent(original.GetType());
        }

        /// <summary>Destroys the object at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj == null) return;
            if (t > 0) Engine.Schedule(t, () => Engine.QueueDestroy(obj), null);
            else Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in Engine.Roots.ToList())
                foreach (GameObject go in root.SelfAndDescendants())
                {
                    if (!go.activeInHierarchy) continue;
                    if (type == typeof(GameObject)) return go;
                    Component c = go.components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
                    if (c != null) return c;
                }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isDetached;      // a prefab, or a clone being built: outside the scene
        internal bool keepOnLoad;
        internal bool layoutContainer; // made by layout rule 1; not copied by Instantiate
        internal readonly List<Action> onDestroyed = new List<Action>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a new GameObject a plain
            // Transform.
            var rt = new RectTransform();
            rt.Attach(this);
            components.Add(rt);
            transform = rt;
            Engine.Roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform p = transform.parent;
                return p == null ? !isDetached : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.Behaviours.Add(mb);
                if (Engine.IsGameScript(type)) Layout.Fill(mb);
                if (activeInHierarchy) Engine.Awake(mb);
            }
            return c;
        }

        /// <summary>Layout rule 2: asking for a component the object lacks adds it.</summary>
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            Component found = components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
            if (found != null || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
                return found;
            return AddComponent(type);
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject go in SelfAndDescendants())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) return t;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            SelfAndDescendants().Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.SelfAndDescendants())
                    yield return go;
        }

        /// <summary>Layout rule 4: the copy has the name, active states, component types and children.</summary>
        internal GameObject CloneDetached(string cloneName)
        {
            var clone = new GameObject(cloneName);
            clone.Detach();
            clone.activeSelfValue = activeSelfValue;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.layoutContainer) continue;
                GameObject c = child.gameObject.CloneDetached(child.name);
                c.transform.SetParent(clone.transform, false);
            }
            foreach (Component comp in components)
                if (!(comp is Transform)) clone.AddComponent(comp.GetType());
            return clone;
        }

        internal void Detach()
        {
            isDetached = true;
            Engine.Roots.Remove(this);
        }

        internal void MoveIntoScene()
        {
            isDetached = false;
            if (transform.parent == null && !Engine.Roots.Contains(this)) Engine.Roots.Add(this);
            if (activeInHierarchy) Engine.Activated(this);
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        internal void Attach(GameObject go) => owner = go;

        public GameObject gameObject => owner;
        public virtual Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain flag here, and changing it runs no callbacks. In Unity, setting it
        /// calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal bool stopped;
        internal Coroutine(IEnumerator routine) => this.routine = routine;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Calls the named method after the delay, on the simulated clock.</summary>
        public void Invoke(string methodName, float time) => Engine.ScheduleInvoke(this, methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.ScheduleInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(routine);
            coroutines.Add(co);
            Engine.StepCoroutine(this, co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines) co.stopped = true;
            coroutines.Clear();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public override Transform transform => this;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// eulerAngles is only stored here, and nothing applies it to position or children as
        /// Unity's rotation would.
        /// </summary>
        public Vector3 eulerAngles { get; set; }

        /// <summary>The parent's position plus the local position (no rotation or scale).</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.Roots.Remove(go);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!go.isDetached) Engine.Roots.Add(go);
            if (worldPositionStays) position = world;
            if (!was && go.activeInHierarchy) Engine.Activated(go);
        }

        /// <summary>Layout rule 3: an index past the last child adds blank children up to it.</summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index)
                new GameObject("child" + children.Count).transform.SetParent(this, false);
            return children[index];
        }

        /// <summary>Layout rule 3: a missing child (or path "a/b") is added.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = current.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(current, false);
                }
                current = next;
            }
            return current;
        }

        public void SetAsLastSibling()
        {
            // A root object keeps its place here, while Unity moves it to the end of the scene's
            // root order.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// rect is always centred on the origin with size sizeDelta, while Unity's depends on the
        /// pivot and, for stretched anchors, on the parent's size.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
