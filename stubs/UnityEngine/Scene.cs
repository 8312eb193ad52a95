// Stand-in for Unity's UnityEngine (the engine core: object registry, lifecycle messages, destroy, the frame loop), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static int buildingAsset;
        internal static GameObject pendingOwner;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        private struct PendingDestroy
        {
            public Object target;
            public float due;
        }

        private static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
        internal static string pendingLevel;

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.isDestroyed = true;
                foreach (Component c in go.components)
                {
                    c.isDestroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            pendingDestroys.Clear();
            pendingLevel = null;
            buildingAsset = 0;
            pendingOwner = null;
            Coroutines.Reset();
            Invokes.Reset();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            if (mb.owner != null && !mb.owner.isAsset)
            {
                behaviours.Add(mb);
            }
        }

        internal static Component CreateComponent(Type type, GameObject go)
        {
            GameObject previous = pendingOwner;
            pendingOwner = go;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.owner = go;
                return c;
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            finally
            {
                pendingOwner = previous;
            }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.isDestroyed)
                {
                    yield return go;
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> result = new List<GameObject>();
            AddSubtree(root.transform, result);
            return result;
        }

        private static void AddSubtree(Transform t, List<GameObject> result)
        {
            result.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                AddSubtree(child, result);
            }
        }

        // ---------------- lifecycle

        internal static void AwakeAndEnable(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.isDestroyed)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (!mb.isDestroyed && mb.enabledFlag && !mb.enableSent && mb.owner.activeInHierarchy)
            {
                mb.enableSent = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        private static void SendDisable(MonoBehaviour mb)
        {
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        // Runs a change to activeSelf or the parent, then sends OnDisable / Awake+OnEnable to the
        // behaviours whose GameObject changed its active-in-hierarchy state.
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<GameObject> subtree = Subtree(go);
            bool[] before = new bool[subtree.Count];
            for (int i = 0; i < subtree.Count; i++)
            {
                before[i] = subtree[i].activeInHierarchy;
            }
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject g = subtree[i];
                if (before[i] && !g.activeInHierarchy && !g.isDestroyed)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && !mb.isDestroyed)
                        {
                            SendDisable(mb);
                            Coroutines.StopAll(mb);
                        }
                    }
                }
            }
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject g = subtree[i];
                if (!before[i] && g.activeInHierarchy)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (!g.activeInHierarchy)
                        {
                            break;
                        }
                        AwakeAndEnable(c);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.isDestroyed || mb.owner == null || !mb.owner.activeInHierarchy || !mb.awoken)
            {
                return;
            }
            if (mb.enabledFlag && !mb.enableSent)
            {
                mb.enableSent = true;
                Messages.Call(mb, "OnEnable");
            }
            else if (!mb.enabledFlag)
            {
                SendDisable(mb);
            }
        }

        // ---------------- destroy

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new PendingDestroy { target = obj, due = Time.time + Math.Max(0f, delay) });
        }

        internal static void ProcessPendingDestroys()
        {
            if (pendingDestroys.Count == 0)
            {
                return;
            }
            List<PendingDestroy> due = new List<PendingDestroy>();
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                if (pendingDestroys[i].due <= Time.time)
                {
                    due.Add(pendingDestroys[i]);
                    pendingDestroys.RemoveAt(i);
                    i--;
                }
            }
            foreach (PendingDestroy p in due)
            {
                DestroyNow(p.target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.isDestroyed)
            {
                return;
            }
            if (obj is GameObject)
            {
                DestroyGameObject((GameObject)obj);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component of " + obj.name + " is not allowed; destroy the GameObject instead");
            }
            else if (obj is Component)
            {
                DestroyComponent((Component)obj);
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.isAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss (" + go.name + ")");
                return;
            }
            List<GameObject> subtree = Subtree(go);
            foreach (GameObject g in subtree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.isDestroyed)
                    {
                        SendDisable(mb);
                    }
                }
            }
            foreach (GameObject g in subtree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.isDestroyed && mb.awoken)
                    {
                        Messages.Call(mb, "OnDestroy");
                    }
                }
            }
            foreach (GameObject g in subtree)
            {
                foreach (Component c in g.components)
                {
                    c.isDestroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Coroutines.StopAll(mb);
                        Invokes.Cancel(mb, null);
                        behaviours.Remove(mb);
                    }
                }
                g.isDestroyed = true;
                objects.Remove(g);
            }
            Transform t = go.transform;
            if (t.parentTransform != null)
            {
                t.parentTransform.children.Remove(t);
                t.parentTransform = null;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.owner != null && c.owner.isAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss (" + c.name + ")");
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                SendDisable(mb);
                if (mb.awoken)
                {
                    Messages.Call(mb, "OnDestroy");
                }
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                behaviours.Remove(mb);
            }
            c.isDestroyed = true;
            if (c.owner != null)
            {
                c.owner.components.Remove(c);
            }
        }

        // ---------------- lookup

        // The game looks up components only.
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.isDestroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static GameObject FindGameObject(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in LiveObjects())
            {
                if (go.activeInHierarchy && MatchesPath(go, parts, rooted))
                {
                    return go;
                }
            }
            return null;
        }

        internal static bool MatchesPath(GameObject go, string[] parts, bool rooted)
        {
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.parentTransform;
            }
            return !rooted || t == null;
        }

        // ---------------- the frame

        private static void StartPass()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && !mb.isDestroyed && mb.awoken && mb.enabledFlag && mb.owner.activeInHierarchy)
                {
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && !mb.isDestroyed && mb.enabledFlag && mb.owner.activeInHierarchy)
                {
                    Messages.Call(mb, message);
                }
            }
        }

        internal static void RunFrame()
        {
            // Every frame advances the clock by the fixed step Host.FixedDeltaTime rather than by
            // measured time, and realtimeSinceStartup moves by that same step, unlike Unity, where
            // it follows the wall clock.
            Time.frameCountValue++;
            Time.unscaledDeltaTimeValue = Host.FixedDeltaTime;
            Time.deltaTimeValue = Host.FixedDeltaTime * Time.timeScale;
            Time.timeValue += Time.deltaTimeValue;
            Time.realtimeValue += Host.FixedDeltaTime;
            Input.BeginFrame();

            // This loop sends Start, Update, LateUpdate and OnGUI but never FixedUpdate, which
            // Unity calls on its own physics step.
            StartPass();
            CallAll("Update");
            Invokes.RunDue();
            Coroutines.ResumePass();
            StartPass();
            CallAll("LateUpdate");

            GUI.BeginPass();
            CallAll("OnGUI");
            GUI.EndPass();

            Coroutines.EndOfFramePass();
            ProcessPendingDestroys();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevelNow(level);
            }
            Input.EndFrame();
        }

        internal static void LoadLevelNow(string level)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.isDestroyed && go.transform.parentTransform == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Application.loadedLevelNameValue = level;
            if (Host.SceneSetup != null)
            {
                Host.SceneSetup(level);
            }
        }

        internal static void SendToAll(string message, object argument, bool hasArgument)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.isDestroyed && mb.awoken)
                {
                    if (hasArgument)
                    {
                        Messages.CallWithArgument(mb, message, argument);
                    }
                    else
                    {
                        Messages.Call(mb, message);
                    }
                }
            }
        }
    }
}
