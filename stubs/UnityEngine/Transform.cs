// Plain stand-in for the Unity engine: the scene hierarchy's transforms.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionField, localScaleField = Vector3.one, eulerHint;
        Quaternion localRotationField = Quaternion.identity;
        bool hintValid = true;

        internal virtual void CopyFrom(Transform other, bool takePlace)
        {
            localPositionField = other.localPositionField;
            localRotationField = other.localRotationField;
            localScaleField = other.localScaleField;
            eulerHint = other.eulerHint;
            hintValid = other.hintValid;
            if (takePlace)
            {
                parentField = other.parentField;
                if (parentField != null)
                    parentField.children[parentField.children.IndexOf(other)] = this;
                children.AddRange(other.children);
                foreach (Transform child in children)
                    child.parentField = this;
            }
        }

        public Transform parent { get { return parentField; } set { SetParent(value); } }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == parentField)
                return;
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 s = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(worldScale.x, s.x), Div(worldScale.y, s.y), Div(worldScale.z, s.z));
            }
            // When worldPositionStays is true, the stub restores world scale by dividing axis by
            // axis and ignores any rotation between the axes, so under a rotated, non-uniformly
            // scaled parent it can differ from Unity.
            Engine.Refresh(gameObject);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public Transform root { get { return parentField == null ? this : parentField.root; } }

        /// <summary>
        /// A root transform always reports 0 here, where Unity gives its index among the scene's
        /// root objects.
        /// </summary>
        public int GetSiblingIndex() { return parentField == null ? 0 : parentField.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // SetSiblingIndex does nothing on a root transform, where Unity reorders the scene's
            // root objects.
            if (parentField == null)
                return;
            parentField.children.Remove(this);
            parentField.children.Insert(Mathf.Clamp(index, 0, parentField.children.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentField)
                if (t == other)
                    return true;
            return false;
        }

        public Vector3 localPosition { get { return localPositionField; } set { localPositionField = value; } }

        public Quaternion localRotation { get { return localRotationField; } set { localRotationField = value; hintValid = false; } }

        public Vector3 localScale { get { return localScaleField; } set { localScaleField = value; } }

        public Vector3 localEulerAngles
        {
            get { return hintValid ? eulerHint : localRotationField.eulerAngles; }
            set
            {
                localRotationField = Quaternion.Euler(value);
                eulerHint = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f));
                hintValid = true;
            }
        }

        public Quaternion rotation
        {
            get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
            set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return parentField == null ? localEulerAngles : rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField); } }

        public Vector3 position
        {
            get { return parentField == null ? localPositionField : parentField.TransformPoint(localPositionField); }
            set { localPositionField = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
                localRotation = localRotationField * turn;
            else
                rotation = turn * rotation;
        }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotationField * Quaternion.AngleAxis(angle, axis); }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.Self ? rotation * translation : translation; }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public void LookAt(Transform target) { LookAt(target.position); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// In this stub these are plain fields with no link to one another or to localPosition, so
        /// setting anchoredPosition or offsetMin neither moves the transform nor changes sizeDelta,
        /// unlike Unity.
        /// </summary>
        public Vector2 sizeDelta = new Vector2(100f, 100f), anchoredPosition, anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), offsetMin, offsetMax;

        /// <summary>
        /// The rect comes from the pivot and sizeDelta alone and ignores the anchors, so it matches
        /// Unity only when anchorMin equals anchorMax, as with the defaults.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform other, bool takePlace)
        {
            base.CopyFrom(other, takePlace);
            if (other is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                anchoredPosition = r.anchoredPosition;
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
                offsetMin = r.offsetMin;
                offsetMax = r.offsetMax;
            }
        }
    }
}
