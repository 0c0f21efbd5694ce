// Stand-in for the Unity engine (UnityEngine), the host of the game's scripts, which is not here and is
// not rebuilt: only the members the scripts call. Positions are world positions (a parent does not move
// its children), and there is no renderer: a mesh is its vertices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // Unity's truth test and comparison: a destroyed object counts as null
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!(bool)a && !(bool)b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here: any other object fails this cast and throws,
            // while Unity clones a component's whole GameObject and returns the copied component.
            return (T)(Object)((GameObject)(Object)original).Copy(original.name + "(Clone)");
        }

        public static void Destroy(Object o)
        {
            // Destruction takes effect at once, where Unity waits until the end of the current
            // frame; a component passed here is only flagged and stays in its object's list, so
            // GetComponent still finds it, unlike Unity.
            o.destroyed = true;
            if (o is GameObject go)
            {
                Engine.objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
                go.transform.SetParent(null, false);
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            // one scene only: nothing is unloaded
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Type transformType = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            AddComponent(transformType);
            foreach (Type type in types.Where(t => t != transformType))
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal GameObject Copy(string copyName)
        {
            GameObject copy = new GameObject(copyName);
            copy.activeSelf = activeSelf;
            copy.components.Clear();
            foreach (Component c in components)
            {
                copy.components.Add(c.CopyTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(child.gameObject.name).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal virtual Component CopyTo(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Quaternion localRotation { get; set; }

        public Vector3 eulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Transform Find(string n)
        {
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }

        /// <summary>
        /// worldPositionStays is ignored and the position is left as it is, whereas Unity with
        /// false keeps the local position, so the world position moves with the new parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            // Only this transform's own rotation and scale are undone; Unity also undoes those of
            // every parent.
            Vector3 v = localRotation.InverseRotate(point - position);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }

        internal override Component CopyTo(GameObject go)
        {
            Transform t = (Transform)base.CopyTo(go);
            t.children = new List<Transform>();
            t.parent = null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Engine.Log(message.ToString());
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.RemoveAll(r => r.routine == routine);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.clock + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // Any active object's camera is taken, the first in the list, while Unity returns the
            // first enabled camera tagged MainCamera.
            get { return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        // a plain camera: the screen point, taken as world x and y, looks straight ahead
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(new Vector3(pos.x, pos.y, transform.position.z), new Vector3(0f, 0f, 1f));
        }
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])points.Clone(); }
            set { points = (Vector3[])value.Clone(); }
        }

        public void RecalculateNormals()
        {
            // no renderer here: there are no normals to keep
        }
    }

    public class MeshFilter : Component
    {
        Mesh instance;
        public Mesh sharedMesh;

        // as in Unity, the first read of mesh makes this filter its own copy of the shared mesh
        public Mesh mesh
        {
            get { return instance ?? (instance = new Mesh { name = sharedMesh.name + " Instance", vertices = sharedMesh.vertices }); }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            // Nothing is played, only logged, and a null clip throws here, where Unity plays
            // nothing.
            Engine.Log("Sound: " + clip.name);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
