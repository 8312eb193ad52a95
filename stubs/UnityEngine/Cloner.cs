// Stand-in for Unity's UnityEngine (Instantiate: copying a GameObject tree and the serialized fields of its components), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // The base classes whose own bookkeeping is not data (their state is copied by hand).
        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(ScriptableObject) || t == typeof(object) || t == typeof(ValueType);
        }

        private static bool IsEngineType(Type t)
        {
            return t.Namespace == "UnityEngine";
        }

        // The fields Unity would serialize on this type, its bases included.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (fieldCache.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    bool engineData = IsEngineType(t);
                    if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!engineData && f.IsDefined(typeof(CompilerGeneratedAttribute), false))
                    {
                        continue;
                    }
                    if (!engineData && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (!engineData && f.IsInitOnly)
                    {
                        continue;
                    }
                    if (!engineData && !IsSerializableType(f.FieldType, 0))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            result = list.ToArray();
            fieldCache[type] = result;
            return result;
        }

        internal static bool IsListType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static Type ElementType(Type t)
        {
            return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        }

        internal static bool IsCustomSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsGenericType || t.IsAbstract || t.IsInterface || t.IsArray)
            {
                return false;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System")))
            {
                return false;
            }
#pragma warning disable SYSLIB0050
            return (t.Attributes & TypeAttributes.Serializable) != 0;
#pragma warning restore SYSLIB0050
        }

        internal static bool IsSerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (depth == 0 && (t.IsArray && t.GetArrayRank() == 1 || IsListType(t)))
            {
                Type e = ElementType(t);
                return !e.IsArray && !IsListType(e) && IsSerializableType(e, 1);
            }
            if (IsEngineType(t) && t.IsValueType)
            {
                return true;
            }
            return IsCustomSerializable(t);
        }

        internal static object NewInstance(Type t)
        {
            if (t.IsValueType)
            {
                return Activator.CreateInstance(t);
            }
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                return ctor.Invoke(null);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Unity never leaves a serialized string, array, list or [Serializable] class null: it gives an
        // empty one (nested classes to a depth of 7).
        internal static void FillNulls(object target, int depth)
        {
            if (target == null || depth > 7)
            {
                return;
            }
            bool engine = IsEngineType(target.GetType());
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (engine && !IsSerializableType(f.FieldType, 0))
                {
                    continue;
                }
                object v = f.GetValue(target);
                Type ft = f.FieldType;
                if (v == null)
                {
                    if (ft == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (IsListType(ft))
                    {
                        f.SetValue(target, Activator.CreateInstance(ft));
                    }
                    else if (IsCustomSerializable(ft) && depth < 7)
                    {
                        object inner = NewInstance(ft);
                        FillNulls(inner, depth + 1);
                        f.SetValue(target, inner);
                    }
                }
                else if (IsCustomSerializable(ft))
                {
                    if (ft.IsValueType)
                    {
                        FillNulls(v, depth + 1);
                        f.SetValue(target, v);
                    }
                    else
                    {
                        FillNulls(v, depth + 1);
                    }
                }
                else if ((ft.IsArray || IsListType(ft)) && IsCustomSerializable(ElementType(ft)))
                {
                    foreach (object item in (IEnumerable)v)
                    {
                        if (item != null && !item.GetType().IsValueType)
                        {
                            FillNulls(item, depth + 1);
                        }
                    }
                }
            }
        }

        // A deep copy of a serialized value: Unity objects are remapped (or kept), containers and
        // [Serializable] classes are copied.
        internal static object CopyValue(object value, Type declared, Func<Object, Object> remap, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                return remap((Object)value);
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    dst.SetValue(CopyValue(src.GetValue(i), t.GetElementType(), remap, depth + 1), i);
                }
                return dst;
            }
            if (IsListType(t))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(t);
                Type e = ElementType(t);
                foreach (object item in src)
                {
                    dst.Add(CopyValue(item, e, remap, depth + 1));
                }
                return dst;
            }
            if (IsEngineType(t) && t.IsValueType)
            {
                return value;
            }
            if (IsCustomSerializable(t) || (IsEngineType(t) && !t.IsValueType))
            {
                if (depth > 10)
                {
                    return null;
                }
                object copy = NewInstance(t);
                CopyFields(value, copy, remap, depth + 1);
                return copy;
            }
            return value;
        }

        internal static void CopyFields(object src, object dst, Func<Object, Object> remap, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, remap, depth));
            }
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // Only a GameObject or a Component can be copied here: any other Object, such as a
            // ScriptableObject or a Material, fails this cast with an InvalidCastException, while
            // Unity's Instantiate clones those too.
            GameObject sourceRoot = original as GameObject ?? ((Component)original).gameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> created = new List<GameObject>();
            GameObject cloneRoot = CloneTree(sourceRoot.transform, null, map, created);

            Func<Object, Object> remap = o =>
            {
                Object mapped;
                return !ReferenceEquals(o, null) && map.TryGetValue(o, out mapped) ? mapped : o;
            };
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    Serialization.CopyFields(pair.Key, pair.Value, remap, 0);
                    if (pair.Value is MonoBehaviour)
                    {
                        Serialization.FillNulls(pair.Value, 0);
                    }
                    Behaviour sb = pair.Key as Behaviour;
                    if (sb != null)
                    {
                        ((Behaviour)pair.Value).enabledFlag = sb.enabledFlag;
                    }
                }
            }

            cloneRoot.name = sourceRoot.name + "(Clone)";
            if (position.HasValue)
            {
                cloneRoot.transform.localPosition = position.Value;
                cloneRoot.transform.localRotation = rotation.Value;
            }

            foreach (GameObject go in created)
            {
                Scene.Register(go);
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour)
                    {
                        Scene.RegisterBehaviour((MonoBehaviour)c);
                    }
                }
            }
            foreach (GameObject go in created)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!go.activeInHierarchy)
                    {
                        break;
                    }
                    Scene.AwakeAndEnable(c);
                }
            }
            return original is GameObject ? cloneRoot : map[original];
        }

        private static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
        {
            GameObject src = source.gameObject;
            GameObject go;
            Scene.buildingAsset++;
            try
            {
                go = new GameObject(src.name);
            }
            finally
            {
                Scene.buildingAsset--;
            }
            go.isAsset = false;
            go.layer = src.layer;
            go.tag = src.tag;
            go.activeSelfFlag = src.activeSelfFlag;
            created.Add(go);
            map[src] = go;
            map[source] = go.transform;
            Transform t = go.transform;
            t.AttachTo(parent);
            t.localPosition = source.localPosition;
            t.localRotation = source.localRotation;
            t.localScale = source.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.isDestroyed)
                {
                    continue;
                }
                Component copy = Scene.CreateComponent(c.GetType(), go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.children)
            {
                CloneTree(child, t, map, created);
            }
            return go;
        }
    }
}
