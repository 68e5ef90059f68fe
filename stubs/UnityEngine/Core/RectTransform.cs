// Stand-in for the Unity engine (UnityEngine.RectTransform): anchors, pivot, size; localPosition follows the anchored position.
using System;

namespace UnityEngine
{
    public sealed partial class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchoredPosition, m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

        Rect ParentRect => m_Parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorRef()
        {
            var pr = ParentRect;
            var a = new Vector2(Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
            return pr.position + Vector2.Scale(a, pr.size);
        }

        internal override Vector3 GetLocalPosition()
        {
            var p = AnchorRef() + m_AnchoredPosition;
            return new Vector3(p.x, p.y, m_LocalPosition.z);
        }
        internal override void SetLocalPosition(Vector3 v)
        {
            m_AnchoredPosition = (Vector2)v - AnchorRef();
            m_LocalPosition.z = v.z;
        }

        public Rect rect
        {
            get
            {
                var s = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentRect.size);
                return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y);
            }
        }

        public Vector2 anchoredPosition { get => m_AnchoredPosition; set { m_AnchoredPosition = value; Changed(); } }
        public Vector2 anchorMin { get => m_AnchorMin; set => Resize(() => m_AnchorMin = value); }
        public Vector2 anchorMax { get => m_AnchorMax; set => Resize(() => m_AnchorMax = value); }
        public Vector2 sizeDelta { get => m_SizeDelta; set => Resize(() => m_SizeDelta = value); }
        public Vector2 pivot { get => m_Pivot; set => Resize(() => m_Pivot = value); }
        void Resize(Action change)
        {
            var before = rect;
            change();
            Changed();
            if (rect != before && m_GameObject != null && !m_GameObject.m_IsAsset) EngineHost.SendTree(this, "OnRectTransformDimensionsChange");
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            // A null or short corners array throws in this stub, unlike Unity, which logs an error
            // and returns without filling it.
            var r = rect;
            var m = localToWorldMatrix;
            corners[0] = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMin, 0f));
            corners[1] = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMax, 0f));
            corners[2] = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0f));
            corners[3] = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMin, 0f));
        }
    }
}
