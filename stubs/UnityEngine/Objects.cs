// Stand-in for the object model of the Unity engine (Object, GameObject, Component, Transform, MonoBehaviour,
// WaitForSeconds): objects with components in one scene, a transform hierarchy, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool doomed, destroyed;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        /// <summary>
        /// As in the engine, a destroyed object equals null and is false.
        /// </summary>
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        /// <summary>
        /// Plain reference equality in this stub, whereas Unity's Equals, like ==, counts a
        /// destroyed object as equal to null.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Clones the whole object of original into the scene and returns the clone's counterpart of original.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            // The clone keeps the original's name, where Unity appends "(Clone)". Its Awake runs
            // no earlier than the next Engine.Frame, instead of inside Instantiate as in Unity.
            GameObject copy = source.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.doomed = true;
            Engine.doomed.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Component { return Engine.Live<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        /// <summary>
        /// Nothing is sent here, whereas Unity sends OnEnable or OnDisable to the behaviours when
        /// the state changes.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// The new component gets Awake only at the next Engine.Frame, while Unity calls Awake
        /// inside AddComponent.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>
        /// Only active scene objects are found.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        /// <summary>
        /// Copies this object into the scene: its components with their field values, and its children.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            // Each component is a shallow copy, so a field that points into the original hierarchy
            // still points there, whereas Unity's Instantiate points it at the clone's
            // counterpart.
            foreach (Component component in components.Skip(1))
                copy.Attach(component.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Only the world position is kept, so world rotation and scale change with the new
                // parent, while Unity keeps them too.
                Vector3 world = position;
                SetParent(value);
                position = world;
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform root { get { return parent == null ? this : parent.root; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null)
                    localPosition = value;
                else
                {
                    Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                    Vector3 scale = parent.lossyScale;
                    localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
                }
            }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        /// <summary>
        /// A box at this position, of the given size scaled by the size of the lossy scale.
        /// </summary>
        internal Bounds Box(Vector3 size)
        {
            Vector3 scale = lossyScale;
            return new Bounds(position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), size.z * Math.Abs(scale.z)));
        }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        /// <summary>
        /// A direct child, active or not.
        /// </summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
