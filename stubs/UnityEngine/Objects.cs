// Stands in for Unity: game objects, their components, and Instantiate. The level is the list of
// objects that the engine runs; the example's frame loop does the engine's part.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a game object with its tag, active state, transform and components; each clone's
        // renderer gets its own material. The clone joins the level.
        public static GameObject Instantiate(GameObject original)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1)) clone.components.Add(component.CloneTo(clone));
            return clone;
        }
    }

    public class GameObject : Object
    {
        // The running level; a new object joins it, and a prefab is taken out of it.
        public static readonly List<GameObject> level = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            level.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;
        // Disabling an active object sends its scripts Unity's OnDisable message.
        public void SetActive(bool value)
        {
            bool disabling = activeSelf && !value;
            activeSelf = value;
            if (disabling)
                foreach (var script in GetComponents<MonoBehaviour>())
                    script.Call("OnDisable");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneTo(GameObject owner)
        {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
        // Unity's messages (Start, Update, OnDisable, ...) are private methods, called by name.
        public void Call(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color = new Color(1, 1, 1, 1);

        public Material() { }
        public Material(Material source) { color = source.color; colors = new Dictionary<string, Color>(source.colors); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public bool enabled = true;

        internal override Component CloneTo(GameObject owner)
        {
            var clone = (Renderer)base.CloneTo(owner);
            clone.material = new Material(material);
            return clone;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // Where MovePosition asked to go; the next physics step moves there.
        public Vector3? pendingPosition;

        public void MovePosition(Vector3 position) => pendingPosition = position;
    }

    // A box centred on its transform's position, its size the transform's localScale.
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }
}
