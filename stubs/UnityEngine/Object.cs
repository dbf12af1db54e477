// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// A component keeps a name of its own here, whereas in Unity a component's name is its
        /// game object's name.
        /// </summary>
        public string name { get; set; }

        /// <summary>Copies a game object and its children; the copy is woken and named "name(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a game object can be copied here, and any other object fails the cast, whereas
            // Unity also clones a component together with its game object.
            GameObject source = (GameObject)(Object)original;
            return (T)(Object)Engine.Instantiate(source, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, position, rotation);
        }

        /// <summary>The object goes at the end of the frame, with its children.</summary>
        public static void Destroy(Object obj)
        {
            // A component fails the cast here, whereas Unity's Destroy removes just that component
            // from its object.
            Engine.dying.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>The components of type T on the scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active().SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, destroyed, kept;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Switching an object on wakes the behaviours that have not woken yet.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy)
            {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (activeInHierarchy && !asset && component is MonoBehaviour behaviour)
            {
                Engine.Awake(behaviour);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>An active object of the scene by name.</summary>
        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T found = gameObject.GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeInHierarchy)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        /// <summary>An engine component is copied with its state.</summary>
        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Switching it has no other effect here, whereas Unity sends OnEnable and OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// The base of the game's scripts. Their messages (Awake, Start, Update, OnTriggerEnter2D,
    /// OnBecameInvisible) and the names given to Invoke and StartCoroutine are looked up by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Engine.time + time, -1));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Engine.time + time, repeatRate));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        public void StartCoroutine(string methodName)
        {
            Engine.StartCoroutine(this, methodName, (IEnumerator)Engine.Send(this, methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, null, routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine routine in Engine.routines.Where(r => r.owner == this && r.name == methodName))
            {
                routine.stopped = true;
            }
        }
    }

    /// <summary>
    /// Positions are world positions: moving an object moves its children by as much. Rotation and
    /// scale are the object's own.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 worldPosition;

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 offset = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += offset;
                }
            }
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        /// <summary>A turn about z leaves the z axis where it is.</summary>
        public Vector3 forward => Vector3.forward;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string n)
        {
            // Slashed paths are not followed here, unlike Unity, which finds deeper children by
            // path.
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }

        /// <summary>
        /// The x and y angles are ignored here, unlike Unity, which turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = new Quaternion(rotation.angle + zAngle);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// It is a separate component here, while in Unity RectTransform is itself the object's
    /// Transform.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta { get; set; }
    }
}
