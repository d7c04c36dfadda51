// Stand-in for the Unity engine (not the engine itself): scene objects and their transforms, with only
// the members that the clock scripts and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>A copy of the object, placed under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Unlike Unity's Instantiate, which clones the whole hierarchy with its components,
            // this stub copies only the name, active state, local position and local rotation, and
            // it throws for anything that is not a GameObject.
            return (T)original.CopyUnder(parent);
        }

        internal virtual Object CopyUnder(Transform parent)
        {
            throw new NotSupportedException("the engine stand-in copies only game objects");
        }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        internal override Object CopyUnder(Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.parent = parent;
            return copy;
        }
    }

    public class Transform
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        internal Transform(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.Euler(0, 0, 0);
        public int childCount => children.Count;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Here a new parent leaves localPosition and localRotation as they were, whereas
                // Unity's parent setter keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>The parent's rotation times localRotation.</summary>
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : parent.rotation.Conjugate() * value; }
        }

        /// <summary>The place in the scene: the parents' places added up; the stand-in ignores their rotation.</summary>
        internal Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
