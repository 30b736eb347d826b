// Stand-in for the Unity engine's Instantiate: copies a prefab's (or scene object's) whole hierarchy
// the engine's way: a new GameObject per node, a fresh instance of each component (field initializers
// run), then the serialized fields copied (public or [SerializeField], not static, readonly or
// [NonSerialized]): primitives, strings, enums, engine objects (remapped to the copy's counterpart when
// inside the copied hierarchy), [Serializable] types deep-copied, arrays and List<T> of these; null
// strings, arrays, lists and [Serializable] classes come back empty, as the engine stores them. Then
// Awake/OnEnable on every behaviour of the copy that is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyNode(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
            Enter(copy);
            copy.Wake();
            return map[original];
        }

        static GameObject CopyNode(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            map[source] = copy;
            if (!source.activeSelf) copy.SetActive(false);
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component fresh = (Component)Activator.CreateInstance(c.GetType(), true);
                fresh.gameObject = copy;
                if (c is Behaviour b) ((Behaviour)fresh).enabled = b.enabled;
                copy.components.Add(fresh);
                map[c] = fresh;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyNode(child.gameObject, map);
                childCopy.transform.SetParent(to, false);
            }
            return copy;
        }

        static void Enter(GameObject go)
        {
            go.inScene = true;
            Engine.objects.Add(go);
            foreach (Transform child in go.transform.children) Enter(child.gameObject);
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(type))
                f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map));
        }

        // The fields the engine serializes: public or [SerializeField], not static, readonly or
        // [NonSerialized], of a serializable type; the engine's own base classes hold none.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        yield return f;
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            if (type.IsPrimitive || type.IsEnum) return value;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = (Object)value;
                return o != null && map.TryGetValue(o, out Object inCopy) ? inCopy : value;
            }
            if (value == null) return Empty(type);
            if (type == typeof(string)) return value;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array source = (Array)value;
                Array result = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++) result.SetValue(Copy(source.GetValue(i), element, map), i);
                return result;
            }
            if (type.IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) result.Add(Copy(item, type.GetGenericArguments()[0], map));
                return result;
            }
            object copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, type, map);
            return copy;
        }

        // What the engine stores for a null string, array, list or [Serializable] class: an empty one.
        internal static object Empty(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            return Activator.CreateInstance(type, true);
        }
    }
}
