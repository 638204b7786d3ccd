// Stand-in for UnityEngine.Events: UnityEvent / UnityEvent<T> with runtime listeners and persistent (view-wired) calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // a view-wired listener: a method of the target's components (first that has it), or GameObject.SetActive
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public bool hasArgument;
        public string argument;

        internal void Invoke(object[] arrEventArgs)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go == null)
            {
                return;
            }
            object[] arrArgs = arrEventArgs;
            if (hasArgument)
            {
                arrArgs = new object[] { argument };
            }
            if (methodName == "SetActive")
            {
                go.SetActive(arrArgs.Length > 0 && (bool)Convert(arrArgs[0], typeof(bool)));
                return;
            }
            // a method taking the arguments, else (the event's own argument unused) one taking none
            if (!Call(go, arrArgs) && !(arrArgs.Length > 0 && !hasArgument && Call(go, new object[0])))
            {
                Debug.LogWarning("persistent call: no method " + methodName + " on " + go.name);
            }
        }

        private bool Call(GameObject go, object[] arrArgs)
        {
            int nArgs = arrArgs.Length;
            // A Component target is widened to its GameObject, and the method is looked up by name
            // and argument count on every component of that object in list order, whereas Unity
            // calls the method on the serialized target object itself.
            foreach (Component comp in go.m_listComponents.ToArray())
            {
                for (Type t = comp.GetType(); t != null; t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        ParameterInfo[] arrParams = mi.GetParameters();
                        if (mi.Name != methodName || arrParams.Length != nArgs)
                        {
                            continue;
                        }
                        object[] arrCall = new object[nArgs];
                        for (int i = 0; i < nArgs; i++)
                        {
                            arrCall[i] = Convert(arrArgs[i], arrParams[i].ParameterType);
                        }
                        try
                        {
                            mi.Invoke(comp, arrCall);
                        }
                        catch (TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        private static object Convert(object value, Type type)
        {
            if (value is string && type != typeof(string))
            {
                if (type.IsEnum)
                {
                    return Enum.Parse(type, (string)value);
                }
                return System.Convert.ChangeType((string)value, type, CultureInfo.InvariantCulture);
            }
            return value;
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        internal List<PersistentCall> m_listPersistentCalls = new List<PersistentCall>();

        protected void InvokePersistent(object[] arrArgs)
        {
            foreach (PersistentCall call in m_listPersistentCalls.ToArray())
            {
                call.Invoke(arrArgs);
            }
        }
    }

    // listeners run in the order added, duplicates kept, exceptions go to the caller
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> m_listCalls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_listCalls.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in m_listCalls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> m_listCalls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_listCalls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in m_listCalls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
