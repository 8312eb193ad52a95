// Stand-in for Unity's UnityEngine (GameObject: components, activation, lookup, messages), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] private Transform ownTransform;
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Scene.buildingAsset > 0;
            ownTransform = (Transform)AddComponentInternal(typeof(Transform), false);
            if (!isAsset)
            {
                Scene.Register(this);
            }
        }

        public GameObject(string name, params Type[] components)
            : this(name)
        {
            if (components != null)
            {
                foreach (Type t in components)
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is taken here, while Unity throws on a tag not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || isDestroyed)
                {
                    return false;
                }
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            Scene.ChangeHierarchy(this, () => activeSelfFlag = value);
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: cannot add a " + componentType + " to " + name);
                return null;
            }
            foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type named by each RequireComponent is added here, though Unity's
                // attribute can name up to three.
                Type needed = ((RequireComponent)attr).m_Type0;
                if (GetComponent(needed) == null)
                {
                    AddComponent(needed);
                }
            }
            return AddComponentInternal(componentType, true);
        }

        internal Component AddComponentInternal(Type componentType, bool sendMessages)
        {
            Component c = Scene.CreateComponent(componentType, this);
            components.Add(c);
            if (c is MonoBehaviour)
            {
                Scene.RegisterBehaviour((MonoBehaviour)c);
            }
            if (sendMessages && activeInHierarchy)
            {
                Scene.AwakeAndEnable(c);
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.isDestroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            if (activeInHierarchy || isAsset)
            {
                Component c = GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            foreach (Transform child in ownTransform.children)
            {
                Component c = child.gameObject.GetComponentInChildren(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = ownTransform; t != null; t = t.parentTransform)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, found);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)(object)found[i];
            }
            return result;
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !activeSelfFlag)
            {
                return;
            }
            if (!includeInactive && !isAsset && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (!c.isDestroyed && type.IsInstanceOfType(c))
                {
                    result.Add(c);
                }
            }
            foreach (Transform child in ownTransform.children)
            {
                child.gameObject.CollectInChildren(type, includeInactive, result);
            }
        }

        public static GameObject Find(string name)
        {
            return Scene.FindGameObject(name);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, options, value);
        }

        public void BroadcastMessage(string methodName)
        {
            Messages.Broadcast(this, methodName, SendMessageOptions.RequireReceiver);
        }
    }
}
