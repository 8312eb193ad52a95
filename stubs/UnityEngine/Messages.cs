// Stand-in for Unity's UnityEngine (message dispatch by name, coroutine scheduler, Invoke, type lookup by name), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The method named so on the most derived class, or up its base chain; the overload taking
        // one parameter is preferred when an argument is given, else the parameterless one.
        internal static MethodInfo Find(Type type, string name, bool withArgument)
        {
            (Type, string, bool) key = (type, name, withArgument);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo zero = null;
                MethodInfo one = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == 0 && zero == null)
                    {
                        zero = m;
                    }
                    else if (count == 1 && one == null)
                    {
                        one = m;
                    }
                }
                found = withArgument ? (one ?? zero) : (zero ?? one);
                if (found != null)
                {
                    break;
                }
            }
            cache[key] = found;
            return found;
        }

        internal static bool TryInvoke(Object target, string name, object argument, bool hasArgument, out object result, bool startCoroutine)
        {
            result = null;
            MethodInfo m = Find(target.GetType(), name, hasArgument);
            if (m == null)
            {
                return false;
            }
            object[] args;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0)
            {
                args = null;
            }
            else
            {
                object value = argument;
                Type pt = ps[0].ParameterType;
                if (value == null && pt.IsValueType)
                {
                    value = Activator.CreateInstance(pt);
                }
                args = new[] { value };
            }
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Host.ReportException(e.InnerException ?? e);
                return true;
            }
            if (startCoroutine && result is IEnumerator && target is MonoBehaviour)
            {
                Coroutines.Start((MonoBehaviour)target, (IEnumerator)result, name);
            }
            return true;
        }

        internal static void Call(Object target, string name)
        {
            object ignored;
            TryInvoke(target, name, null, false, out ignored, true);
        }

        internal static void CallWithArgument(Object target, string name, object argument)
        {
            object ignored;
            TryInvoke(target, name, argument, true, out ignored, true);
        }

        private static bool SendTo(GameObject go, string name, object argument = null)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.isDestroyed)
                {
                    object ignored;
                    if (TryInvoke(c, name, argument, argument != null, out ignored, true))
                    {
                        received = true;
                    }
                }
            }
            return received;
        }

        private static void NoReceiver(GameObject go, string name, SendMessageOptions options, bool received)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
            }
        }

        internal static void Send(GameObject go, string name, SendMessageOptions options, object argument = null)
        {
            NoReceiver(go, name, options, SendTo(go, name, argument));
        }

        internal static void Broadcast(GameObject go, string name, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in Scene.Subtree(go))
            {
                if (g == go || g.activeInHierarchy)
                {
                    received |= SendTo(g, name);
                }
            }
            NoReceiver(go, name, options, received);
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> all = new List<Coroutine>();

        internal static void Reset()
        {
            all.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.isDestroyed || owner.owner == null || !owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.methodName = methodName;
            co.stack.Push(routine);
            all.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.waitUntil = float.NegativeInfinity;
            co.waitEndOfFrame = false;
            co.waitingOn = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.ReportException(e);
                    Finish(co, false);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co, true);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y == null)
                {
                    return;
                }
                if (y is WaitForSeconds)
                {
                    co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.waitEndOfFrame = true;
                    return;
                }
                if (y is Coroutine)
                {
                    Coroutine inner = (Coroutine)y;
                    if (!inner.done)
                    {
                        co.waitingOn = inner;
                    }
                    return;
                }
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                return;
            }
        }

        private static void Finish(Coroutine co, bool resumeWaiters)
        {
            if (co.done)
            {
                return;
            }
            co.done = true;
            all.Remove(co);
            if (!resumeWaiters)
            {
                return;
            }
            foreach (Coroutine waiter in all.ToArray())
            {
                if (waiter.waitingOn == co && !waiter.done)
                {
                    waiter.waitingOn = null;
                    if (Alive(waiter))
                    {
                        Step(waiter);
                    }
                }
            }
        }

        private static bool Alive(Coroutine co)
        {
            return !co.owner.isDestroyed && co.owner.owner != null && co.owner.owner.activeInHierarchy;
        }

        internal static void ResumePass()
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (!Alive(co))
                {
                    Finish(co, false);
                    continue;
                }
                if (co.waitEndOfFrame || co.steppedFrame == Time.frameCount)
                {
                    continue;
                }
                if (co.waitingOn != null)
                {
                    if (!co.waitingOn.done)
                    {
                        continue;
                    }
                }
                else if (Time.time < co.waitUntil)
                {
                    continue;
                }
                Step(co);
            }
        }

        internal static void EndOfFramePass()
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.done || !co.waitEndOfFrame)
                {
                    continue;
                }
                if (!Alive(co))
                {
                    Finish(co, false);
                    continue;
                }
                Step(co);
            }
        }

        internal static void StopByName(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.owner == (object)owner && co.methodName == methodName)
                {
                    Finish(co, false);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.owner == (object)owner)
                {
                    Finish(co, false);
                }
            }
        }
    }

    internal static class Invokes
    {
        private class Pending
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public float rate;
        }

        private static readonly List<Pending> pending = new List<Pending>();

        internal static void Reset()
        {
            pending.Clear();
        }

        internal static void Add(MonoBehaviour owner, string name, float delay, float rate)
        {
            pending.Add(new Pending { owner = owner, name = name, due = Time.time + delay, rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            pending.RemoveAll(p => p.owner == (object)owner && (name == null || p.name == name));
        }

        internal static void RunDue()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.owner.isDestroyed)
                {
                    pending.Remove(p);
                    continue;
                }
                if (!p.owner.owner.activeInHierarchy)
                {
                    continue;
                }
                for (int guard = 0; guard < 1000 && pending.Contains(p) && p.due <= Time.time; guard++)
                {
                    if (p.rate < 0f)
                    {
                        pending.Remove(p);
                    }
                    else
                    {
                        // A repeat rate of zero or less is clamped to a small step here, and a
                        // negative rate (the one-shot marker) turns InvokeRepeating into a single
                        // call. Unity instead rejects such a rate with an exception.
                        p.due += Math.Max(p.rate, 0.0001f);
                    }
                    object ignored;
                    if (!Messages.TryInvoke(p.owner, p.name, null, false, out ignored, false))
                    {
                        Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.name + " couldn't be called.");
                        pending.Remove(p);
                    }
                }
            }
        }
    }

    internal static class TypeLookup
    {
        private static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();

        // A class by simple name (or full name): the global namespace first, then UnityEngine, then any.
        internal static Type Find(string name)
        {
            Type found;
            if (cache.TryGetValue(name, out found))
            {
                return found;
            }
            Type global = null;
            Type unity = null;
            Type any = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || (t.Name != name && t.FullName != name))
                    {
                        continue;
                    }
                    if (t.FullName == name)
                    {
                        global = global ?? t;
                    }
                    else if (string.IsNullOrEmpty(t.Namespace) && !t.IsNested)
                    {
                        global = global ?? t;
                    }
                    else if (t.Namespace == "UnityEngine")
                    {
                        unity = unity ?? t;
                    }
                    else
                    {
                        any = any ?? t;
                    }
                }
            }
            found = global ?? unity ?? any;
            if (found != null)
            {
                cache[name] = found;
            }
            return found;
        }
    }
}
