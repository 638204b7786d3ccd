// Stand-in for Unity's Instantiate: clones a tree, copies serialized fields and remaps references into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every node and component of the tree is built first and serialized fields are copied after.
    /// References into the tree then point at the copies, and references to objects outside it stay
    /// shared, as in Unity.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, bool bPlace, Vector3 v3Pos, Quaternion qRot)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject goSrc = original as GameObject;
            if ((object)goSrc == null)
            {
                goSrc = ((Component)original).gameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject go = CloneTree(goSrc, map);
            go.name = goSrc.name + "(Clone)";
            if (bPlace)
            {
                go.transform.position = v3Pos;
                go.transform.rotation = qRot;
            }
            Engine.GoLive(go, true);
            return map[original];
        }

        // a copy of the tree, not yet live (a root being built); map gets source -> copy for every object
        internal static GameObject CloneTree(GameObject goSrc, Dictionary<Object, Object> map)
        {
            Engine.s_nBuilding++;
            try
            {
                GameObject go = CloneNode(goSrc, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                    }
                }
                return go;
            }
            finally
            {
                Engine.s_nBuilding--;
            }
        }

        private static GameObject CloneNode(GameObject goSrc, Transform trParent, Dictionary<Object, Object> map)
        {
            Transform trSrc = goSrc.transform;
            GameObject go = new GameObject(goSrc.name, trSrc is RectTransform);
            go.m_bActiveSelf = goSrc.m_bActiveSelf;
            Transform tr = go.transform;
            tr.m_v3LocalPosition = trSrc.m_v3LocalPosition;
            tr.m_qLocalRotation = trSrc.m_qLocalRotation;
            tr.m_v3LocalScale = trSrc.m_v3LocalScale;
            if (trSrc is RectTransform)
            {
                ((RectTransform)tr).m_v2Size = ((RectTransform)trSrc).m_v2Size;
            }
            if ((object)trParent != null)
            {
                tr.m_trParent = trParent;
                trParent.m_listChildren.Add(tr);
            }
            map[goSrc] = go;
            map[trSrc] = tr;
            foreach (Component compSrc in goSrc.m_listComponents)
            {
                if (compSrc is Transform)
                {
                    continue;
                }
                Component comp = (Component)Activator.CreateInstance(compSrc.GetType(), true);
                comp.m_go = go;
                go.m_listComponents.Add(comp);
                map[compSrc] = comp;
            }
            foreach (Transform child in trSrc.m_listChildren)
            {
                CloneNode(child.m_go, tr, map);
            }
            return go;
        }

        // public or [SerializeField] fields of serializable types, from the type up to (not including) Object
        internal static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int nDepth)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(fi))
                    {
                        fi.SetValue(dst, CopyValue(fi.GetValue(src), fi.FieldType, map, nDepth));
                    }
                }
            }
        }

        internal static bool IsSerialized(FieldInfo fi)
        {
            if (fi.IsStatic || fi.IsInitOnly || fi.IsLiteral || fi.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!fi.IsPublic && fi.GetCustomAttribute<SerializeField>() == null)
            {
                return false;
            }
            return IsSerializableType(fi.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // Jagged arrays and lists of lists pass this check and are copied, while Unity's
            // serializer skips nested collections.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
            {
                return true;
            }
            bool bSystem = t.Namespace != null && t.Namespace.StartsWith("System");
            return !bSystem && !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int nDepth)
        {
            // A null field of a serializable class stays null here, whereas Unity's serializer
            // fills such a field with a new default instance.
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object objCopy;
                return map.TryGetValue(obj, out objCopy) ? objCopy : obj;
            }
            // The value's runtime type is copied, so a derived object keeps its type; Unity,
            // without SerializeReference, copies by the field's declared type.
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")))
            {
                return value;
            }
            if (nDepth > 10)
            {
                return null;
            }
            if (t.IsArray)
            {
                Array arrSrc = (Array)value;
                Type tElem = t.GetElementType();
                Array arr = Array.CreateInstance(tElem, arrSrc.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    arr.SetValue(CopyValue(arrSrc.GetValue(i), tElem, map, nDepth + 1), i);
                }
                return arr;
            }
            if (value is IList)
            {
                Type tElem = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, tElem, map, nDepth + 1));
                }
                return list;
            }
            object copy = NewSerialized(t);
            CopyFields(value, copy, t, map, nDepth + 1);
            return copy;
        }

        // A serialized class without a parameterless constructor is made as Unity does: uninitialized.
        internal static object NewSerialized(Type t)
        {
            return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
