// Stand-in for UnityEngine.GameObject: components, active state, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_listComponents = new List<Component>();
        internal Transform m_transform;
        internal bool m_bActiveSelf = true;
        internal bool m_bAsset;          // meaningful on a root: an asset (or a tree still being built), never live
        internal bool m_bDontDestroy;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string strName, bool bRect)
        {
            this.name = strName;
            m_transform = bRect ? new RectTransform() : new Transform();
            m_transform.m_go = this;
            m_listComponents.Add(m_transform);
            Engine.RegisterNew(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_bActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform tr = m_transform; tr != null; tr = tr.m_trParent)
                {
                    if (!tr.m_go.m_bActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // live: in the running world (not an asset, not destroyed)
        internal bool IsLive
        {
            get { return !m_bDestroyed && !m_transform.root.m_go.m_bAsset; }
        }

        internal bool IsRunning
        {
            get { return IsLive && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            // A destroyed object is silently skipped here, while Unity throws a
            // MissingReferenceException when SetActive is called on a destroyed GameObject.
            if (m_bDestroyed || m_bActiveSelf == value)
            {
                return;
            }
            bool bWas = IsRunning;
            m_bActiveSelf = value;
            Engine.OnRunningChanged(this, bWas);
        }

        public T GetComponent<T>()
        {
            foreach (Component comp in m_listComponents)
            {
                if (comp is T)
                {
                    return (T)(object)comp;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component comp in m_listComponents)
            {
                if (type.IsInstanceOfType(comp))
                {
                    return comp;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(m_transform, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(m_transform, includeInactive, list, false);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform tr = m_transform; tr != null; tr = tr.m_trParent)
            {
                if (tr.m_go.activeInHierarchy)
                {
                    T comp = tr.m_go.GetComponent<T>();
                    if (comp != null)
                    {
                        return comp;
                    }
                }
            }
            return default(T);
        }

        private static bool Collect<T>(Transform tr, bool bInactive, List<T> list, bool bFirst)
        {
            if (!bInactive && !tr.m_go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component comp in tr.m_go.m_listComponents)
            {
                if (comp is T)
                {
                    list.Add((T)(object)comp);
                    if (bFirst)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in tr.m_listChildren.ToArray())
            {
                if (Collect(child, bInactive, list, bFirst))
                {
                    return true;
                }
            }
            return false;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component comp = (Component)Activator.CreateInstance(type, true);
            comp.m_go = this;
            m_listComponents.Add(comp);
            if (IsRunning)
            {
                Engine.Wake(comp);
            }
            return comp;
        }

        // active, live objects only; a path without a leading '/' matches at any depth
        public static GameObject Find(string name)
        {
            bool bRooted = name.StartsWith("/");
            string[] arrParts = name.Trim('/').Split('/');
            foreach (GameObject root in Engine.Roots())
            {
                GameObject go = FindIn(root.m_transform, arrParts, bRooted);
                if (go != null)
                {
                    return go;
                }
            }
            return null;
        }

        private static GameObject FindIn(Transform tr, string[] arrParts, bool bRooted)
        {
            if (!tr.m_go.m_bActiveSelf)
            {
                return null;
            }
            if (tr.m_go.name == arrParts[arrParts.Length - 1] && MatchesUp(tr, arrParts, bRooted))
            {
                return tr.m_go;
            }
            foreach (Transform child in tr.m_listChildren)
            {
                GameObject go = FindIn(child, arrParts, bRooted);
                if (go != null)
                {
                    return go;
                }
            }
            return null;
        }

        private static bool MatchesUp(Transform tr, string[] arrParts, bool bRooted)
        {
            for (int i = arrParts.Length - 1; i >= 0; i--)
            {
                if (tr == null || tr.m_go.name != arrParts[i])
                {
                    return false;
                }
                tr = tr.m_trParent;
            }
            return !bRooted || tr == null;
        }
    }
}
