// Stand-in for UnityEngine.Transform: position, rotation and scale in a parent/child hierarchy, with
// real maths; enumerating it gives the children. Moving an object under a parent of another
// activity wakes or disables its scripts as activating it would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        /// <summary>
        /// Only this transform's own setters and reparenting set it, so moving a parent leaves the
        /// children's flag as it was; Unity also sets it on children whose world matrix changes.
        /// </summary>
        public bool hasChanged { get; set; } = true;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        public int childCount { get { return Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Children.Count; i++)
            {
                yield return Children[i];
            }
        }

        /// <summary>
        /// The child with that name; a name with '/' is a path of descendants.
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                if (t == parent)
                {
                    return true;
                }
            }
            return false;
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>
        /// With worldPositionStays the world position, rotation and scale are kept; otherwise the
        /// local ones are.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTransform)
            {
                return;
            }
            if (parent != null && parent.IsChildOf(this))
            {
                Debug.LogError("Can't make '" + name + "' a child of its own descendant '" + parent.name + "'.");
                return;
            }
            GameObject go = gameObject;
            bool wasLive = go.IsLive;
            SetParentQuiet(parent, worldPositionStays);
            bool isLive = go.IsLive;
            if (!wasLive && isLive)
            {
                Lifecycle.Activate(go);
            }
            else if (wasLive && !isLive)
            {
                Lifecycle.Deactivate(go);
            }
        }

        // Moves under the parent without waking or disabling anything.
        internal void SetParentQuiet(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (parentTransform != null)
            {
                parentTransform.Children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.Children.Add(this);
                gameObject.sceneHandle = parent.gameObject.sceneHandle;
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            hasChanged = true;
        }

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here; Unity reorders root objects within their scene.
            if (parentTransform == null)
            {
                return;
            }
            List<Transform> siblings = parentTransform.Children;
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; hasChanged = true; }
        }

        public Vector3 position
        {
            get { return parentTransform != null ? parentTransform.TransformPoint(localPositionValue) : localPositionValue; }
            set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform != null ? parentTransform.rotation * localRotationValue : localRotationValue; }
            set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScaleValue) : localScaleValue; }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// Local space of this transform to world space.
        /// </summary>
        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, position);
            return parentTransform != null ? parentTransform.TransformPoint(p) : p;
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = parentTransform != null ? parentTransform.InverseTransformPoint(position) : position;
            Vector3 q = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
            return new Vector3(Divide(q.x, localScaleValue.x), Divide(q.y, localScaleValue.y), Divide(q.z, localScaleValue.z));
        }

        private static float Divide(float a, float b) { return b != 0f ? a / b : 0f; }

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        /// <summary>
        /// Turns by the Euler angles (degrees) about the object's own axes.
        /// </summary>
        public void Rotate(Vector3 eulers) { localRotation = localRotationValue * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        // Gives the object a RectTransform in place of its Transform, keeping the hierarchy and values.
        internal static void MakeRect(GameObject go)
        {
            Transform old = go.transform;
            if (old is RectTransform)
            {
                return;
            }
            var rect = new RectTransform();
            rect.owner = go;
            rect.localPositionValue = old.localPositionValue;
            rect.localRotationValue = old.localRotationValue;
            rect.localScaleValue = old.localScaleValue;
            rect.parentTransform = old.parentTransform;
            if (old.parentTransform != null)
            {
                List<Transform> siblings = old.parentTransform.Children;
                siblings[siblings.IndexOf(old)] = rect;
            }
            foreach (Transform child in old.Children)
            {
                child.parentTransform = rect;
                rect.Children.Add(child);
            }
            old.Children.Clear();
            go.ComponentList[0] = rect;
            old.destroyed = true;
        }
    }
}
