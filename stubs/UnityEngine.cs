// Stand-in for the Unity engine: its object model, Unity's messages, cloning, asset bundles and
// the plain value types that src/ uses. No rendering, audio, physics engine or network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public enum HideFlags { None }

    public class Object
    {
        internal static readonly List<Object> all = new List<Object>();
        static readonly List<Object> pending = new List<Object>();
        static Transform inactive;
        [NonSerialized] internal bool destroyed;
        public virtual string name { get; set; }
        public HideFlags hideFlags;

        public Object() { all.Add(this); }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // Objects that exist but are not alive: prefabs and the bundle's assets sit under it.
        internal static Transform Inactive
        {
            get
            {
                if (!inactive)
                {
                    var holder = new GameObject("Prefabs");
                    holder.SetActive(false);
                    inactive = holder.transform;
                }
                return inactive;
            }
        }

        public static void Destroy(Object obj)
        {
            if (obj) pending.Add(obj);
        }

        internal static void EndFrame()
        {
            var list = pending.ToArray();
            pending.Clear();
            foreach (var obj in list) DestroyImmediate(obj);
        }

        /// <summary>
        /// Only OnDisable is sent to the behaviours that go, never OnDestroy, which Unity sends
        /// when it destroys a behaviour.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.SetActive(false);
                go.transform.SetParentRaw(null);
                foreach (var c in go.GetComponentsInChildren<Component>())
                {
                    c.Forget();
                    c.gameObject.Forget();
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.Sleep();
                c.gameObject.components.Remove(c);
            }
            obj.Forget();
        }

        void Forget()
        {
            destroyed = true;
            all.Remove(this);
        }

        /// <summary>
        /// Only a Material or a GameObject can be copied and any other type fails the cast, where
        /// Unity copies any Object and, given a component, clones its whole GameObject and returns
        /// the matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Material m) return (T)(Object)new Material(m);
            var go = (GameObject)(Object)original;
            return (T)(Object)Instantiate(go, go.transform.localPosition, go.transform.localRotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Clone(original);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        // Copies a hierarchy, inactive at the root; references into it are pointed at the copy.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            copy.activeSelf = false;
            // Every instance field not marked NonSerialized is copied, private ones too, while
            // Unity copies only public fields and those marked SerializeField; a field of a type
            // that Remap passes through unchanged, such as a dictionary, ends up shared by the
            // original and the copy.
            foreach (var pair in map)
                if (pair.Key is Component source && !(source is Transform))
                    for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsNotSerialized) f.SetValue(pair.Value, Remap(f.GetValue(source), map));
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in source.transform.children)
                Copy(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                case Type _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case Events.UnityEvent _:
                    return new Events.UnityEvent();
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
            }
            var type = value.GetType();
            if (type.IsValueType && !type.IsPrimitive && !type.IsEnum)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(value, Remap(f.GetValue(value), map));
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too, unlike Unity's overload without includeInactive,
        /// which skips components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SetActive(bool value) => Change(() => activeSelf = value);

        // Sends Awake/OnEnable and OnDisable to the behaviours whose life the change starts or ends.
        internal void Change(Action change)
        {
            var before = Alive();
            change();
            var after = Alive();
            foreach (var b in before.Except(after)) b.Sleep();
            foreach (var b in after.Except(before)) b.Wake();
        }

        List<MonoBehaviour> Alive() => GetComponentsInChildren<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                var mb = this as MonoBehaviour;
                if (mb && mb.awoken && gameObject.activeInHierarchy && !value) mb.Sleep();
                isEnabled = value;
                if (mb && mb.awoken && gameObject.activeInHierarchy && value) mb.Send("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        [NonSerialized] internal bool awoken, started;

        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled) Send("OnEnable");
        }

        internal void Sleep()
        {
            if (awoken && enabled) Send("OnDisable");
        }

        // Unity's messages are found by name on the behaviour's class and its bases.
        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        Transform parentTransform;
        public Transform parent { get => parentTransform; set => SetParent(value); }
        /// <summary>
        /// The local position, rotation and scale are kept, so the world position moves with the
        /// new parent, whereas Unity's SetParent and parent setter keep the world position by
        /// default.
        /// </summary>
        public void SetParent(Transform p) => gameObject.Change(() => SetParentRaw(p));

        internal void SetParentRaw(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform root => parent is null ? this : parent.root;
        public bool IsChildOf(Transform t) => this == t || (parent is object && parent.IsChildOf(t));

        public Transform Find(string path) =>
            path.Split('/').Aggregate(this, (t, n) => t?.children.FirstOrDefault(c => c.name == n));

        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Quaternion rotation => parent is null ? localRotation : parent.rotation * localRotation;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent is null ? value : Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), new Vector3(1 / parent.lossyScale.x, 1 / parent.lossyScale.y, 1 / parent.lossyScale.z));
        }
    }

    // Drives the game's fixed-time loop; the one call of the stand-in that Unity does not have.
    public static class Time
    {
        public static float fixedDeltaTime = 1f / 64f;
        public static float fixedTime;

        public static void Step(float seconds)
        {
            Object.EndFrame();
            for (int n = (int)Math.Ceiling(seconds / fixedDeltaTime - 0.001f); n > 0; n--)
            {
                var live = Object.all.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList();
                foreach (var b in live.Where(b => !b.started))
                {
                    b.started = true;
                    b.Send("Start");
                }
                foreach (var b in live)
                    if (b.isActiveAndEnabled) b.Send("FixedUpdate");
                fixedTime += fixedDeltaTime;
                Object.EndFrame();
            }
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.all.OfType<T>().ToArray();
    }

    public class Shader : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are dropped and the sprite holds only the texture, whereas Unity's
        /// sprite keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;
        public string[] shaderKeywords;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            shaderKeywords = source.shaderKeywords;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string property, Color value) => properties[property] = value;
        public void SetFloat(string property, float value) => properties[property] = value;
        public void SetTexture(string property, Texture value) => properties[property] = value;
        public Texture GetTexture(string property) => properties.TryGetValue(property, out var t) ? t as Texture : null;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] bool instanced;

        // Like Unity's, the first read makes the renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial) sharedMaterial = new Material(sharedMaterial);
                instanced = true;
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                instanced = true;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleSystem : Component { }

    public enum RigidbodyInterpolation { None, Interpolate }
    public enum CollisionDetectionMode { Discrete, Continuous }
    public enum RigidbodyConstraints { None }

    /// <summary>
    /// Nothing simulates these bodies: velocity changes only when code sets it and never moves the
    /// object, and gravity and drag have no effect, unlike Unity's physics.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag;
        public bool useGravity = true, isKinematic;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
    }

    // In place of a physics engine, a collider only answers the point of it nearest to a point.
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Object material;
        public abstract Vector3 ClosestPoint(Vector3 position);

        internal static Vector3 Ball(Vector3 center, float radius, Vector3 position)
        {
            var d = position - center;
            return d.magnitude <= radius ? position : center + d.normalized * radius;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// Only the x scale shapes the ball and there is no center offset, whereas Unity's sphere
        /// collider scales by the largest axis.
        /// </summary>
        public override Vector3 ClosestPoint(Vector3 position) => Ball(transform.position, radius * transform.lossyScale.x, position);
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;

        /// <summary>
        /// The capsule lies along the object's own up axis and ignores the transform's scale, while
        /// Unity's has a direction setting and scales with the transform.
        /// </summary>
        public override Vector3 ClosestPoint(Vector3 position)
        {
            var up = transform.rotation * Vector3.up;
            var half = Math.Max(0f, height / 2 - radius);
            var along = Math.Max(-half, Math.Min(half, Vector3.Dot(position - transform.position, up)));
            return Ball(transform.position + up * along, radius, position);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        public override Vector3 ClosestPoint(Vector3 position)
        {
            var extent = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            local = new Vector3(Math.Max(-extent.x, Math.Min(extent.x, local.x)), Math.Max(-extent.y, Math.Min(extent.y, local.y)), Math.Max(-extent.z, Math.Min(extent.z, local.z)));
            return transform.position + transform.rotation * local;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    // Keeps what is set on it: parameters (triggers are bools that are set) and each layer's state.
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly List<string> layers = new List<string>();
        [NonSerialized] readonly Dictionary<int, string> states = new Dictionary<int, string>();

        /// <summary>
        /// A trigger stays set until SetBool clears it, whereas Unity resets a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        /// <summary>
        /// An unknown layer name is added and gets the next index, where Unity returns -1.
        /// </summary>
        public int GetLayerIndex(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public void Play(string stateName, int layer) => states[layer] = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = states.TryGetValue(layer, out var s) ? s : null };
    }

    // Reads the plain text bundle that src/ ships: one asset a line, "Sprite name", "Texture2D name"
    // or "GameObject name Component ...", and below a GameObject its children, one space deeper a level.
    public class AssetBundle : Object
    {
        readonly List<Object> assets = new List<Object>();

        public T LoadAsset<T>(string name) where T : Object => assets.OfType<T>().FirstOrDefault(a => a.name == name);

        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            var path = new List<Transform>();
            foreach (var line in new StreamReader(stream).ReadToEnd().Split('\n').Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                var depth = line.Length - line.TrimStart().Length;
                var words = line.Trim().Split(' ').ToList();
                if (depth == 0)
                {
                    var kind = words[0];
                    words.RemoveAt(0);
                    if (kind == "Sprite") bundle.assets.Add(new Sprite { name = words[0], texture = new Texture2D(1, 1) });
                    if (kind == "Texture2D") bundle.assets.Add(new Texture2D(1, 1) { name = words[0] });
                    if (kind != "GameObject") continue;
                }
                var go = new GameObject(words[0]);
                go.transform.SetParent(depth == 0 ? Inactive : path[depth - 1]);
                if (depth == 0) bundle.assets.Add(go);
                path.RemoveRange(depth, path.Count - depth);
                path.Add(go.transform);
                foreach (var typeName in words.Skip(1))
                {
                    var c = go.AddComponent(typeof(Object).Assembly.GetTypes().First(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t)));
                    if (c is Renderer r) r.sharedMaterial = new Material((Shader)null) { mainTexture = new Texture2D(1, 1) };
                }
            }
            return bundle;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public class AnimationCurve
    {
        public float[] keys;
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { keys = new[] { timeStart, valueStart, timeEnd, valueEnd } };
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float x, float y, float z, float degrees)
        {
            var half = degrees * Math.PI / 360.0;
            var s = (float)Math.Sin(half);
            return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            const double deg = 180.0 / Math.PI;
            return Euler((float)(-Math.Asin(f.y) * deg), (float)(Math.Atan2(f.x, f.z) * deg), 0f);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Networking
{
    public class NetworkIdentity : Component
    {
        public bool localPlayerAuthority;
    }

    public static class NetworkServer
    {
        // Set by the host when it runs the game as its server.
        public static bool active;
    }
}

namespace UnityEngine.AddressableAssets
{
    public struct AsyncOperationHandle<T>
    {
        internal T result;
        public T WaitForCompletion() => result;
    }

    public static class Addressables
    {
        /// <summary>
        /// The key must be a string and the asset comes back at once, while Addressables also takes
        /// other key types and loads in the background.
        /// </summary>
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) => new AsyncOperationHandle<T> { result = (T)(object)RoR2.GameContent.Load((string)key) };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
