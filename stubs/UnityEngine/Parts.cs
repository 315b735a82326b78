// Stand-ins for the Unity 4 components that the game's scripts use (colliders, navigation,
// animation, particles, sound, renderer, material, texture), written for this project: only the
// called members, with nothing drawn, played or simulated beyond what the scripts read back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Triggers are the host's part: it calls the scripts' OnTrigger methods with the collider.</summary>
    public class Collider : Component
    {
    }

    public class CharacterController : Collider
    {
        /// <summary>Set by the host; true by default.</summary>
        public bool isGrounded = true;

        public void Move(Vector3 motion) => transform.position += motion;
    }

    /// <summary>Each frame walks straight to the destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;

        void Update()
        {
            if (destination.HasValue) transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
        }
    }

    /// <summary>A clip plays for its length in scaled time; the host sets lengths, 1 s by default.</summary>
    public class Animation : Behaviour
    {
        public Dictionary<string, float> clipLength = new Dictionary<string, float>();
        string clip;
        float startedAt;

        public void Play(string animation)
        {
            if (IsPlaying(animation)) return;
            clip = animation;
            startedAt = Time.timeSinceLevelLoad;
        }

        public bool IsPlaying(string name) =>
            name == clip && Time.timeSinceLevelLoad - startedAt < (clipLength.TryGetValue(name, out float length) ? length : 1f);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Renderer : Component
    {
        Material _material;

        /// <summary>Each renderer gets its own material on first use, as in Unity.</summary>
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color;

        public void SetColor(string propertyName, Color value) => color = value;
    }

    public class Texture : Object
    {
    }
}
