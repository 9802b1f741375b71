// Stand-in for the Unity engine (UnityEngine), not Unity itself: cameras, raycasts against box
// colliders, rigidbodies that keep their forces, and renderers, materials, sound, animation and text
// that keep their settings but draw and play nothing. Contacts come from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        [NonSerialized] internal RenderTexture source = new RenderTexture(), destination = new RenderTexture();

        public static Camera main
        {
            get { return Engine.behaviours.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.isActiveAndEnabled && c.tag == "MainCamera"); }
        }

        float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        float Aspect { get { return Screen.width / (float)Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var local = new Vector3((p.x / Screen.width * 2 - 1) * Tan * Aspect, (p.y / Screen.height * 2 - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        // Pixels from the bottom left, and the depth in front of the camera in z.
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3((local.x / local.z / (Tan * Aspect) + 1) / 2 * Screen.width,
                               (local.y / local.z / Tan + 1) / 2 * Screen.height, local.z);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // The nearest enabled collider of an active object; each is a box of its object's world scale.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            float nearest = maxDistance;
            foreach (var c in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
            {
                // The box stays aligned with the world axes whatever the object's rotation, unlike
                // Unity, whose box colliders turn with their object.
                Vector3 centre = c.transform.position, size = c.transform.lossyScale;
                float near = 0, far = nearest;
                for (int a = 0; a < 3 && near <= far; a++)
                {
                    float o = ray.origin[a] - centre[a], d = ray.direction[a], half = Math.Abs(size[a]) / 2;
                    if (Math.Abs(d) < 1e-7f)
                    {
                        if (Math.Abs(o) > half) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (-half - o) / d, t2 = (half - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far) continue;
                nearest = near;
                hit = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
            }
            return hit.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public Transform transform;
        public ContactPoint[] contacts;
    }

    public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

    // Nothing is simulated: forces change the velocity, as one physics step of 0.02 s would.
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * (0.02f / mass);
        }
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
        {
            var away = transform.position - position;
            // upwardsModifier is ignored and the force points straight away from the centre. In
            // Unity the modifier lifts the apparent explosion point, adding an upward push.
            if (away.magnitude <= radius) AddForce(away.normalized * (force * (1 - away.magnitude / radius)));
        }
    }

    // The material is shared until it is read through material or materials, then the renderer gets
    // its own copy, as in Unity.
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = { new Material((Shader)null) };
        [NonSerialized] bool owned;
        public Material sharedMaterial { get { return shared[0]; } }
        public Material material { get { return materials[0]; } set { shared = new[] { value }; owned = false; } }
        public Material[] materials
        {
            get
            {
                if (!owned) shared = shared.Select(m => new Material(m)).ToArray();
                owned = true;
                return shared;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(Shader shader) { name = shader ? shader.name : "Default"; color = Color.white; }
        public Material(Material source) { name = source.name; properties = new Dictionary<string, object>(source.properties); }
        T Get<T>(string key) { return properties.TryGetValue(key, out var v) ? (T)v : default(T); }
        public Color color { get { return Get<Color>("_Color"); } set { properties["_Color"] = value; } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string key, Texture t) { properties[key] = t; }
        public Texture GetTexture(string key) { return Get<Texture>(key); }
        public void SetFloat(string key, float v) { properties[key] = v; }
        public float GetFloat(string key) { return Get<float>(key); }
        public void SetVector(string key, Vector4 v) { properties[key] = v; }
        public Vector4 GetVector(string key) { return Get<Vector4>(key); }
        public void SetTextureOffset(string key, Vector2 offset) { properties[key + "_ST"] = offset; }
        public Vector2 GetTextureOffset(string key) { return Get<Vector2>(key + "_ST"); }
    }

    public class Texture : Object { }
    public class RenderTexture : Texture { }

    // A placeholder: no shader code exists here, and every one is supported.
    public class Shader : Object
    {
        public bool isSupported { get { return true; } }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class Graphics
    {
        /// <summary>
        /// Nothing is drawn, so the destination is left unchanged. Unity would render the source
        /// through the material into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture destination, Material material) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called. In Unity it turns false once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { isPlaying = true; }
    }

    public class AnimationClip : Object { }
    public class AnimationState { public float speed = 1; }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
        public AnimationState this[string name] { get { return states.TryGetValue(name, out var s) ? s : null; } }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUITexture : Behaviour { }

    // Android's Java bridge: there is no Java to call on this machine.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string method, params object[] args) { }
        public T GetStatic<T>(string field) { return default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
