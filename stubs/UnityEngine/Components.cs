// Stand-in for the Unity engine: box physics, renderers and the camera's view, sprites, sound and
// the other engine components that the scripts use. Nothing is drawn and no sound is played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public Vector2 position => transform.position;
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary>The box is size times localScale around the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        public override Bounds bounds =>
            new Bounds(transform.position, new Vector3(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y), 0));
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static Collider2D[] Colliders()
        {
            return Engine.Active().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();
        }

        /// <summary>
        /// Bodies move by their velocity and turn by their angular velocity. Every collider is a
        /// trigger: when two boxes start to overlap, each object's scripts get OnTriggerEnter2D with
        /// the other's collider.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody2D body in Engine.Active().SelectMany(o => o.components.OfType<Rigidbody2D>()).ToArray())
            {
                body.transform.position += (Vector3)(body.velocity * deltaTime);
                body.transform.Rotate(0, 0, body.angularVelocity * deltaTime);
            }
            Collider2D[] colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> started = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                    if (pair.Item1.gameObject != pair.Item2.gameObject && pair.Item1.bounds.Intersects(pair.Item2.bounds))
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            started.Add(pair);
                        }
                    }
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in started)
            {
                Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        /// <summary>The nearest box on the ray within the distance, skipping layer 2 (Ignore Raycast).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Ray2D ray = new Ray2D(origin, direction);
            RaycastHit2D nearest = new RaycastHit2D();
            float nearestDistance = distance;
            foreach (Collider2D collider in Colliders().Where(c => c.gameObject.layer != 2))
            {
                Bounds box = collider.bounds;
                float enter = 0;
                float exit = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : ray.origin.y;
                    float d = axis == 0 ? ray.direction.x : ray.direction.y;
                    float low = axis == 0 ? box.min.x : box.min.y;
                    float high = axis == 0 ? box.max.x : box.max.y;
                    if (d == 0)
                    {
                        exit = o < low || o > high ? -1 : exit;
                        continue;
                    }
                    float t1 = (low - o) / d;
                    float t2 = (high - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= nearestDistance)
                {
                    nearestDistance = enter;
                    nearest = new RaycastHit2D { collider = collider, point = ray.GetPoint(enter) };
                }
            }
            return nearest;
        }
    }

    /// <summary>
    /// The camera sees x from -8.9 to 8.9 and y from -5 to 5. A renderer that was seen and is now
    /// wholly outside that view gets OnBecameInvisible.
    /// </summary>
    public class Renderer : Component
    {
        private static readonly Bounds view = new Bounds(Vector3.zero, new Vector3(17.8f, 10, 0));

        public bool enabled { get; set; } = true;
        public bool isVisible { get; private set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal static void CheckVisibility()
        {
            foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>().Where(r => r.enabled))
            {
                if (renderer.bounds.Intersects(view))
                {
                    renderer.isVisible = true;
                }
                else if (renderer.isVisible)
                {
                    renderer.isVisible = false;
                    Engine.SendAll(renderer.gameObject, "OnBecameInvisible");
                }
            }
        }
    }

    /// <summary>The sprite's size times localScale around the object's position.</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public override Bounds bounds => sprite == null
            ? base.bounds
            : new Bounds(transform.position, new Vector3(sprite.bounds.size.x * Math.Abs(transform.localScale.x), sprite.bounds.size.y * Math.Abs(transform.localScale.y), 0));
    }

    /// <summary>A blank placeholder: one unit square, at 100 pixels a unit.</summary>
    public class Sprite : Object
    {
        internal Sprite(string name)
        {
            this.name = name;
        }

        public Rect rect => new Rect(0, 0, 100, 100);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    /// <summary>Keeps its widths; the line itself is not drawn.</summary>
    public class LineRenderer : Renderer
    {
        public float startWidth { get; set; }
        public float endWidth { get; set; }

        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class Light : Behaviour
    {
    }

    /// <summary>No animation is played.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }

    /// <summary>No particles are drawn.</summary>
    public class ParticleSystem : Component
    {
        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }

    /// <summary>A blank placeholder named after its path: the game's sound is not here.</summary>
    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Keeps its clip, volume, loop and playing state; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
        }
    }
}
