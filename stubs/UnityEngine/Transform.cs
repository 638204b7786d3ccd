// Stand-in for UnityEngine.Transform and RectTransform: hierarchy, sibling order, local/world values through parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_trParent;
        internal List<Transform> m_listChildren = new List<Transform>();
        internal Vector3 m_v3LocalPosition = Vector3.zero;
        internal Quaternion m_qLocalRotation = Quaternion.identity;
        internal Vector3 m_v3LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_v3LocalPosition; }
            set { m_v3LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_qLocalRotation; }
            set { m_qLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_v3LocalScale; }
            set { m_v3LocalScale = value; }
        }

        public Vector3 position
        {
            get
            {
                if ((object)m_trParent == null)
                {
                    return m_v3LocalPosition;
                }
                return m_trParent.position + m_trParent.rotation * Vector3.Scale(m_trParent.lossyScale, m_v3LocalPosition);
            }
            set
            {
                if ((object)m_trParent == null)
                {
                    m_v3LocalPosition = value;
                    return;
                }
                Vector3 v3 = Quaternion.Inverse(m_trParent.rotation) * (value - m_trParent.position);
                Vector3 v3Scale = m_trParent.lossyScale;
                m_v3LocalPosition = new Vector3(Div(v3.x, v3Scale.x), Div(v3.y, v3Scale.y), Div(v3.z, v3Scale.z));
            }
        }

        public Quaternion rotation
        {
            get
            {
                if ((object)m_trParent == null)
                {
                    return m_qLocalRotation;
                }
                return m_trParent.rotation * m_qLocalRotation;
            }
            set
            {
                m_qLocalRotation = (object)m_trParent == null ? value : Quaternion.Inverse(m_trParent.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if ((object)m_trParent == null)
                {
                    return m_v3LocalScale;
                }
                return Vector3.Scale(m_trParent.lossyScale, m_v3LocalScale);
            }
        }

        private static float Div(float f, float fBy)
        {
            return fBy == 0 ? 0 : f / fBy;
        }

        public Transform parent
        {
            get { return m_trParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform tr = this;
                while ((object)tr.m_trParent != null)
                {
                    tr = tr.m_trParent;
                }
                return tr;
            }
        }

        public int childCount
        {
            get { return m_listChildren.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException here, while Unity throws a
            // UnityException.
            return m_listChildren[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == (object)m_trParent)
            {
                return;
            }
            Vector3 v3Pos = position;
            Quaternion qRot = rotation;
            Vector3 v3Scale = lossyScale;
            bool bWasLive = m_go.IsLive;
            bool bWas = m_go.IsRunning;
            if ((object)m_trParent != null)
            {
                m_trParent.m_listChildren.Remove(this);
            }
            else
            {
                Engine.RemoveRoot(m_go);
            }
            m_trParent = p;
            if ((object)p != null)
            {
                p.m_listChildren.Add(this);
            }
            else
            {
                m_go.m_bAsset = !bWasLive;
                Engine.AddRoot(m_go);
            }
            if (worldPositionStays)
            {
                position = v3Pos;
                rotation = qRot;
                Vector3 v3ParentScale = (object)p == null ? Vector3.one : p.lossyScale;
                m_v3LocalScale = new Vector3(Div(v3Scale.x, v3ParentScale.x), Div(v3Scale.y, v3ParentScale.y), Div(v3Scale.z, v3ParentScale.z));
            }
            Engine.OnRunningChanged(m_go, bWas);
        }

        public void SetAsFirstSibling()
        {
            if ((object)m_trParent != null)
            {
                m_trParent.m_listChildren.Remove(this);
                m_trParent.m_listChildren.Insert(0, this);
            }
        }

        public void SetAsLastSibling()
        {
            if ((object)m_trParent != null)
            {
                m_trParent.m_listChildren.Remove(this);
                m_trParent.m_listChildren.Add(this);
            }
        }

        // a child name or a path of child names; inactive children included
        public Transform Find(string n)
        {
            Transform tr = this;
            foreach (string strPart in n.Split('/'))
            {
                Transform trFound = null;
                foreach (Transform child in tr.m_listChildren)
                {
                    if (child.m_go.name == strPart)
                    {
                        trFound = child;
                        break;
                    }
                }
                if ((object)trFound == null)
                {
                    return null;
                }
                tr = trFound;
            }
            return tr;
        }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_v2Size;

        public Rect rect
        {
            // The rect is always centered on the origin, as for a pivot of (0.5, 0.5); Unity
            // offsets it by the RectTransform's pivot.
            get { return new Rect(-m_v2Size.x / 2, -m_v2Size.y / 2, m_v2Size.x, m_v2Size.y); }
        }
    }
}
