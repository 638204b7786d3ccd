// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and coroutines (IEnumerator + WaitForSeconds).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// MonoBehaviour here offers only StartCoroutine and two StopCoroutine overloads, without
    /// Unity's StopAllCoroutines, Invoke or string-named forms, and Component has no tag or
    /// CompareTag. Behaviour state lives in flags that Engine reads and sets.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject
        {
            get { return m_go; }
        }

        public Transform transform
        {
            get { return m_go.m_transform; }
        }

        public override string name
        {
            get { return m_go.name; }
            set { m_go.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_go.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return m_go.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_go.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_go.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_go.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_bEnabled = true;
        internal bool m_bAwoken;
        internal bool m_bOnEnabled;      // OnEnable delivered, OnDisable not yet
        internal bool m_bStarted;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value)
                {
                    return;
                }
                m_bEnabled = value;
                if ((object)m_go != null && m_bAwoken && m_go.IsRunning)
                {
                    if (value)
                    {
                        Engine.Enable(this);
                    }
                    else
                    {
                        Engine.Disable(this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_bEnabled && (object)m_go != null && m_go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // the first step runs at once; nothing starts on an inactive object
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_go.IsRunning)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_bDone = true;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_it;
        internal bool m_bDone;
        internal double m_dResumeAt;
        internal int m_nYieldFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;

        public WaitForSeconds(float seconds)
        {
            m_fSeconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
