// Stand-ins for UnityEngine.Component, Behaviour, MonoBehaviour and Transform (Unity 4 API), written
// for this project: only what the game's scripts call. A child's position is its parent's position
// plus its localPosition; rotation is kept in world space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Renderer renderer => GetComponent<Renderer>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
    }

    /// <summary>Enumerates its children, as in Unity.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 keep = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = keep;
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>Turns forward toward the point: a turn about y, then a tilt about the local x axis.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude == 0) return;
            double yaw = Math.Atan2(d.x, d.z) / 2, pitch = -Math.Asin(d.y / d.magnitude) / 2;
            float cy = (float)Math.Cos(yaw), sy = (float)Math.Sin(yaw), cp = (float)Math.Cos(pitch), sp = (float)Math.Sin(pitch);
            rotation = new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
        }
    }
}
