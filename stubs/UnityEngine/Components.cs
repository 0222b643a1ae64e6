// Stand-in for the Unity engine's built-in components and assets (rendering, physics bodies,
// contacts, camera, animator, audio, 3D text, Resources), written from what the game's scripts
// call. Nothing is drawn or played: each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color") color = value;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.TryGetValue(path, out List<Object> list) ? list.OfType<T>().ToArray() : new T[0];

        /// <summary>(host) Registers an asset under a path, after those already there.</summary>
        public static void Add(string path, Object asset)
        {
            if (!assets.ContainsKey(path)) assets[path] = new List<Object>();
            assets[path].Add(asset);
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 1, FreezeRotationY = 2, FreezeRotationZ = 4 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic;

        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        /// <summary>(host) A contact with another object at a point.</summary>
        public Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters;
        public void SetTrigger(string name) => SetBool(name, true);
        public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => parameters != null && parameters.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }
}
