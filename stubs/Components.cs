// Stand-in for Unity's built-in components and assets (Animator, AudioSource, ParticleSystem,
// renderers, Material, Light, Sprite, colliders) and for its physics: plain replacements that record
// what the game's scripts do with them. Nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// The state last played.
        /// </summary>
        public string state { get; private set; }

        /// <summary>
        /// Unity's Animator has no state property; this stub only records the last name passed to
        /// Play.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Material trailMaterial;
    }

    public class Light : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    /// <summary>
    /// A box of the given size around its transform's position.
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// Unity's base Collider has no size; here every plain Collider acts as a box of this size
        /// around its position.
        /// </summary>
        public Vector3 size = Vector3.one;

        public virtual Bounds bounds => new Bounds(transform.position, size);

        internal virtual bool Overlaps(Vector3 center, float radius)
        {
            Bounds b = bounds;
            Vector3 nearest = new Vector3(Mathf.Clamp(center.x, b.min.x, b.max.x), Mathf.Clamp(center.y, b.min.y, b.max.y), Mathf.Clamp(center.z, b.min.z, b.max.z));
            return (nearest - center).magnitude < radius;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds(transform.position, Vector3.one * (2 * radius));

        internal override bool Overlaps(Vector3 center, float r)
        {
            return (transform.position - center).magnitude < radius + r;
        }
    }

    public static class Physics
    {
        const int castSteps = 32;

        /// <summary>
        /// The nearest active collider in the mask that the sphere touches as it moves, leaving out
        /// those it touches where it starts.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Overlaps(origin, radius))
                {
                    continue;
                }
                // The path is sampled at 32 points, so a collider thinner than a 32nd of
                // maxDistance can be passed over, unlike Unity's continuous sweep.
                for (int i = 1; i <= castSteps; i++)
                {
                    float d = maxDistance * i / castSteps;
                    if (d >= best)
                    {
                        break;
                    }
                    if (c.Overlaps(origin + dir * d, radius))
                    {
                        best = d;
                        hitInfo = new RaycastHit { collider = c };
                        break;
                    }
                }
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders()
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Host.Live())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
                }
            }
            return found;
        }

        /// <summary>
        /// Calls OnTriggerEnter on both objects when two colliders begin to overlap.
        /// </summary>
        internal static void Step(HashSet<(Collider, Collider)> touching)
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Unlike Unity, this fires for any two overlapping colliders on different
                    // objects, with no trigger flag or Rigidbody needed, and checks only the
                    // bounding boxes.
                    if (all[i].gameObject != all[j].gameObject && all[i].bounds.Intersects(all[j].bounds))
                    {
                        now.Add((all[i], all[j]));
                        if (!touching.Contains((all[i], all[j])))
                        {
                            Trigger(all[i], all[j]);
                            Trigger(all[j], all[i]);
                        }
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Trigger(Collider self, Collider other)
        {
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && b.enabled)
                {
                    Host.Call(b, "OnTriggerEnter", other);
                }
            }
        }
    }
}
