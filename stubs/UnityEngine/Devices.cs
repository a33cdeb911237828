// Stand-in for Unity's AudioSource, ParticleSystem, Camera and 2D physics types (UnityEngine); not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Prints what it plays.
    public sealed class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public void Play() { Console.WriteLine("[audio] play " + Name(clip)); }
        public void Pause() { Console.WriteLine("[audio] pause " + Name(clip)); }
        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("[audio] oneshot " + Name(oneShot)); }
        static string Name(AudioClip c) { return c == null ? "(none)" : c.name; }

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { ((AudioSource)copy).clip = clip; }
    }

    // Play makes isStopped false for 1 s of game time.
    public sealed class ParticleSystem : Component
    {
        float playingUntil = -1;
        public int maxParticles { get; set; } = 1000;
        public bool isStopped { get { return Time.time >= playingUntil; } }
        public void Play() { playingUntil = Time.time + 1; }

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { ((ParticleSystem)copy).maxParticles = maxParticles; }
    }

    public sealed class Camera : Component
    {
        public float aspect { get; set; } = 720f / 1280;
        // The scene's first camera.
        public static Camera main { get { return (Camera)Engine.FindObjectOfType(typeof(Camera)); } }

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { ((Camera)copy).aspect = aspect; }
    }

    // Only compiled for itemManage: nothing here makes collisions.
    public sealed class BoxCollider2D : Component { }
    public sealed class Collision2D
    {
        public GameObject gameObject { get { return null; } }
    }
}
