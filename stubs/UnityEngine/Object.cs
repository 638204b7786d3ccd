// Stand-in for UnityEngine.Object: names, fake-null after Destroy, Instantiate and deferred Destroy.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;
        private string m_strName;

        public virtual string name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            // Plain reference equality, so a destroyed object does not Equals null here even
            // though == says it is null, unlike Unity, whose Equals treats a destroyed object as
            // null just as == does.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object obj)
        {
            return (object)obj == null || obj.m_bDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool bNullA = IsNull(a);
            bool bNullB = IsNull(b);
            if (bNullA || bNullB)
            {
                return bNullA && bNullB;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, true, position, rotation);
        }

        // deferred to the end of the frame
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.QueueDestroy(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if ((object)go != null)
            {
                go.transform.root.gameObject.m_bDontDestroy = true;
            }
        }
    }
}
