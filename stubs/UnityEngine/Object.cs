// Stand-in for UnityEngine.Object: names, the destroyed-equals-null rule, Instantiate with Unity's
// cloning rules, Destroy at the end of the frame, DontDestroyOnLoad and the object finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal bool _destroyed;
        internal string _name = "";
        /// <summary>
        /// Ids here count up from 1 in creation order. Unity promises no such order and gives
        /// objects made at runtime negative ids, so only uniqueness carries over.
        /// </summary>
        readonly int id = ++nextId;

        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => id;
        /// <summary>
        /// Unity writes the full type name with its namespace, as in "(UnityEngine.GameObject)".
        /// This stub writes the bare type name.
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => o is null || o._destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Engine.QueueDestroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.QueueDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child passed here marks its whole root. Unity accepts only root objects and logs a
            // warning for any other.
            if (go != null) go.transform.root.gameObject._dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            if (typeof(Component).IsAssignableFrom(typeof(T)))
                return Engine.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
            return Engine.objects.OfType<T>().Where(o => !(o is GameObject g) || g.activeInHierarchy).ToArray();
        }
        /// <summary>As Unity, the array's element type is the type asked for, so `as AudioSource[]` works.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = (typeof(Component).IsAssignableFrom(type) ? FindObjectsOfType<Component>() : FindObjectsOfType<Object>())
                .Where(type.IsInstanceOfType).ToArray();
            var typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
            => (T)Clone(original, parent, instantiateInWorldSpace, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Clone(original, parent, true, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneHierarchy(srcRoot, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, 0);
                else if (pair.Key is RectTransform srt) ((RectTransform)pair.Value).CopyRect(srt);
            root.name = srcRoot.name + "(Clone)";
            var t = root.transform;
            if (parent != null)
            {
                t.SetParentInternal(parent);
                if (worldSpace)
                {
                    t.position = srcRoot.transform.position; t.rotation = srcRoot.transform.rotation;
                }
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            Engine.objects.AddRange(map.Values.OfType<GameObject>());
            Engine.components.AddRange(map.Values.OfType<Component>());
            if (root.activeInHierarchy) Engine.Activate(root);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, false);
            go._activeSelf = src._activeSelf; go.tag = src.tag; go.layer = src.layer;
            map[src] = go; map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._go = go; copy._name = c._name;
                if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
                CloneHierarchy(child.gameObject, map).transform.SetParentInternal(go.transform);
            return go;
        }

        // ---- serialized fields ----
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool engineType = t.Assembly == engineAssembly;
                    if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var type = value.GetType();
            // Past depth 8 the clone shares the original's object, while Unity's serializer stops
            // at a depth of 10. Every struct is copied whole here, but Unity skips custom structs
            // that lack [Serializable].
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType || depth > 8) return value;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CloneValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            // Dictionaries are copied here, but Unity does not serialize them, so a Unity clone
            // keeps what its field initializer gives.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(type, true);
                foreach (DictionaryEntry e in dict) copy[e.Key] = CloneValue(e.Value, map, depth + 1);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CloneValue(item, map, depth + 1));
                return copy;
            }
            if (type.IsSerializable || type.IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            // Any other reference value is shared with the original here. Unity does not serialize
            // such fields, so a Unity clone keeps its own initializer's value.
            return value;
        }

        /// <summary>As a scene's loader does: serialized fields of serializable types are never null.</summary>
        internal static void FillSerializedDefaults(object target, int depth = 0)
        {
            if (target.GetType().Assembly == engineAssembly || depth > 3) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) continue;
                else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || t.IsDefined(typeof(SerializableAttribute), false))
                {
                    if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
                    var v = Activator.CreateInstance(t, true);
                    f.SetValue(target, v);
                    if (!t.IsGenericType) FillSerializedDefaults(v, depth + 1);
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Unity's CreateInstance also calls Awake and OnEnable on the new object. This stub
            // calls neither.
            var o = (T)Activator.CreateInstance(typeof(T), true);
            FillSerializedDefaults(o);
            return o;
        }
    }
}
