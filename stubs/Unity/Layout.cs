// Stand-in for what Unity's scene and prefab files would hold (layout rule 1 of README.md's Layout
// section): when a game script is added, before its Awake, each public or [SerializeField] field (and
// those of its [Serializable] class fields, recursively) that holds no value gets one. A component or
// GameObject field gets a new object named after the field, with that component, inside a holder object
// of its own; the holders sit in one container child "ui" of the script's object (so the object's own
// GetChild(0), GetChild(1)... stay free for the code that asks for them). A Sprite field gets a blank
// sprite. An array or List field gets the length the scene gives for "Type.field", else none; a
// Transform field gets as many blank children as the scene gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Layout
    {
        /// <summary>The lengths of the scene being played, by "Type.field".</summary>
        public static IDictionary<string, int> Lengths = new Dictionary<string, int>();

        public static void Fill(MonoBehaviour script)
        {
            GameObject container = null;
            Transform Container()
            {
                if (container == null)
                {
                    container = new GameObject("ui") { layoutContainer = true };
                    container.transform.SetParent(script.transform, false);
                }
                return container.transform;
            }
            FillFields(script, script.GetType(), Container, 0);
        }

        private static void FillFields(object target, Type type, Func<Transform> container, int depth)
        {
            if (depth > 8) return;
            foreach (FieldInfo f in Fields(type))
            {
                object value = f.GetValue(target);
                if (value is Object o ? o != null : value != null) continue;
                Type ft = f.FieldType;
                string key = f.DeclaringType.Name + "." + f.Name;
                Lengths.TryGetValue(key, out int length);
                object made = null;
                if (ft == typeof(Sprite)) made = new Sprite(f.Name);
                else if (IsObjectType(ft)) made = MakeInHolder(ft, f.Name, container(), length);
                else if (ft.IsArray)
                {
                    Type et = ft.GetElementType();
                    Array a = Array.CreateInstance(et, length);
                    Transform holder = length > 0 && IsObjectType(et) ? NewChild(f.Name, container()) : null;
                    for (int i = 0; i < length; i++) a.SetValue(Element(et, f.Name, holder), i);
                    made = a;
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type et = ft.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(ft);
                    Transform holder = length > 0 && IsObjectType(et) ? NewChild(f.Name, container()) : null;
                    for (int i = 0; i < length; i++) list.Add(Element(et, f.Name, holder));
                    made = list;
                }
                else if (ft.IsClass && ft != typeof(string) && ft.IsDefined(typeof(SerializableAttribute), false)
                         && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                {
                    made = Activator.CreateInstance(ft);
                    FillFields(made, ft, container, depth + 1);
                }
                if (made != null) f.SetValue(target, made);
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && Engine.IsGameScript(t) && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    yield return f;
                }
        }

        private static bool IsObjectType(Type t) =>
            t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);

        private static Transform NewChild(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        /// <summary>A new object named after the field, inside a holder of its own.</summary>
        private static Object MakeInHolder(Type t, string name, Transform container, int children)
        {
            Transform holder = NewChild(name, container);
            var made = (Object)Element(t, name, holder);
            if (made is Transform tr)
                for (int i = 0; i < children; i++) NewChild("Item", tr);
            return made;
        }

        private static object Element(Type t, string name, Transform parent)
        {
            if (t == typeof(Sprite)) return new Sprite(name);
            if (!IsObjectType(t)) return t.IsValueType ? Activator.CreateInstance(t) : null;
            Transform tr = NewChild(name, parent);
            if (t == typeof(GameObject)) return tr.gameObject;
            return tr.gameObject.AddComponent(t);
        }
    }
}
