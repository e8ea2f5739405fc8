// Stand-in for the Unity engine, which cannot run here: physics, rendering, particles, sound and assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    /// <summary>
    /// gravityScale is only stored and nothing here applies gravity, unlike Unity, which pulls each
    /// body by it.
    /// </summary>
    public float mass = 1, gravityScale = 1;
}

/// <summary>
/// In this stub the joint holds no distance and acts on nothing, unlike Unity's, which keeps two
/// bodies a set distance apart.
/// </summary>
public class DistanceJoint2D : Behaviour
{
    public Vector2 connectedAnchor;
}

public class BoxCollider2D : Component
{
    public Vector2 size = new(1, 1);
}

public record struct LayerMask(int value)
{
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new(value);
}

public struct RaycastHit2D
{
    public Vector2 point;
    public BoxCollider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
    /// <summary>Hits the nearest box collider whose layer is in the mask.</summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        var hit = new RaycastHit2D();
        var d = direction.normalized;
        foreach (var box in Engine.Components<BoxCollider2D>())
        {
            Vector2 center = box.transform.position, half = box.size / 2;
            float near = 0, far = distance;
            if ((layerMask & 1 << box.gameObject.layer) != 0 && Slab(origin.x, d.x, center.x - half.x, center.x + half.x, ref near, ref far) && Slab(origin.y, d.y, center.y - half.y, center.y + half.y, ref near, ref far))
            {
                hit = new RaycastHit2D { point = origin + d * near, collider = box };
                distance = near;
            }
        }
        return hit;
    }

    static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
    {
        if (direction == 0) return origin >= min && origin <= max;
        float a = (min - origin) / direction, b = (max - origin) / direction;
        near = Math.Max(near, Math.Min(a, b));
        far = Math.Min(far, Math.Max(a, b));
        return near <= far;
    }
}

public class Sprite : Object { }

public class Material : Object
{
    readonly Dictionary<string, Color> colors = new();
    public void SetColor(string name, Color value) => colors[name] = value;
    public Color GetColor(string name) => colors.GetValueOrDefault(name);
}

public class SpriteRenderer : Component
{
    public Vector2 size = new(1, 1);
    public Bounds bounds => new() { size = size };
}

public class LineRenderer : Behaviour
{
    readonly Vector3[] positions = new Vector3[2];
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
    public Vector3 GetPosition(int index) => positions[index];
}

public static class Gizmos
{
    public static void DrawWireCube(Vector3 center, Vector3 size) { }
}

public class Animator : Component
{
    /// <summary>
    /// This stub only prints the trigger, unlike Unity, which sets an animator parameter that its
    /// state machine reacts to.
    /// </summary>
    public void SetTrigger(string trigger) => Console.WriteLine($"{name} animates {trigger}");
}

public class ParticleSystem : Component
{
    public float startLifetime = 5;
    List<Particle> particles = new();
    Burst burst;
    public EmissionModule emission => new(this);
    public int particleCount => particles.Count;

    /// <summary>Emits the burst at the system's position.</summary>
    public void Play() => particles.AddRange(Enumerable.Repeat(new Particle { remainingLifetime = startLifetime, startLifetime = startLifetime }, burst.count));

    public int GetParticles(Particle[] buffer)
    {
        int count = Math.Min(buffer.Length, particles.Count);
        particles.CopyTo(0, buffer, 0, count);
        return count;
    }

    public void SetParticles(Particle[] buffer, int size) => particles = buffer.Take(size).ToList();
    internal void Age(float seconds) => particles = particles.Select(p => { p.remainingLifetime -= seconds; return p; }).Where(p => p.remainingLifetime > 0).ToList();

    public struct Particle
    {
        public Vector3 position;
        public float remainingLifetime, startLifetime;
    }

    public struct Burst
    {
        internal readonly int count;
        /// <summary>
        /// The time argument is ignored in this stub; Unity fires the burst that many seconds into
        /// the system's run.
        /// </summary>
        public Burst(float time, float count) => this.count = (int)count;
    }

    public readonly struct EmissionModule
    {
        readonly ParticleSystem system;
        internal EmissionModule(ParticleSystem system) => this.system = system;
        public void SetBurst(int index, Burst burst) => system.burst = burst;
    }
}

public class AudioClip : Object { }

/// <summary>The stand-in's speaker writes a line for each sound.</summary>
public class AudioSource : Component
{
    public AudioClip clip;
    public void Play() => Console.WriteLine($"sound {clip.name}");
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"sound {clip.name} at {(Vector2)position}");
}

public static class Resources
{
    /// <summary>An asset named path when Resources/path.png ships with the build, else null.</summary>
    public static T Load<T>(string path) where T : Object, new() => File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
}
