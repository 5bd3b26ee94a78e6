// Stand-in for the Unity engine (not Unity): the objects of a scene, their components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Alive(Object o) => o is not null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

        /// <summary>
        /// Works only on a GameObject. The copy keeps the name and parent, starts active, gets no
        /// children, and its components' fields still refer to the original's objects; Unity
        /// appends "(Clone)", puts the copy at the root, and copies active state, children and
        /// inner references.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (original as GameObject).Copy() as T;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            (copy as GameObject).transform.position = position;
            (copy as GameObject).transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// A component is queued as null; children stay in the scene and no OnDestroy is sent,
        /// unlike Unity.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj as GameObject, Time.time + t));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// No OnEnable is sent on activation, and OnDisable goes only to this object's behaviours,
        /// not to its children's as in Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf && !value)
                foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.enabled))
                    Engine.Call(behaviour, "OnDisable");
            activeSelf = value;
        }

        // Messages reach every behaviour of the object, enabled or not.
        internal void Send(string message, object argument)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, message, argument);
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name) { tag = tag, layer = layer };
            copy.transform = (Transform)transform.Clone(copy);
            copy.components.AddRange(components.Select(c => c.Clone(copy)));
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
                behaviour.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Setting this field keeps localPosition, so the world position shifts, unlike Unity's
        /// parent setter; localScale never affects position here.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on && !value && gameObject.activeInHierarchy && this is MonoBehaviour behaviour)
                    Engine.Call(behaviour, "OnDisable");
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : Attribute { }
}
