// Stand-in for UnityEngine.Object (Unity 4 API), written for this project: only what the game's
// scripts call. A destroyed object compares equal to null and is false as a bool.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => o is null || o.destroyed;

        /// <summary>
        /// Copies a GameObject with its children: new components with the originals' public fields, and
        /// every reference into the original's hierarchy pointed at the copy's counterpart.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject is accepted here, while Unity also clones a component and returns
            // the copy's counterpart.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only public fields are carried over, and a List or other non-array object is shared,
            // while Unity also copies SerializeField private fields and gives each copy its own
            // lists.
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (var field in pair.Key.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            foreach (var pair in map)
                if (pair.Value is Behaviour b && b.gameObject.activeInHierarchy) Engine.Call(b, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.Attach(c.GetType());
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object counterpart)) return counterpart;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Only a GameObject is accepted here, while Unity also destroys a single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);

        public static void DontDestroyOnLoad(Object target) { }
    }
}
