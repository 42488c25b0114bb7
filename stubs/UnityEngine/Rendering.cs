// Stand-in for the Unity engine's rendering and sound (UnityEngine, UnityEngine.Audio): nothing is drawn; sprites, materials and particles keep their state; each sound played is written to standard error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public float GetFloat(string property) { return floats.TryGetValue(property, out float v) ? v : 0f; }
        public void SetFloat(string property, float value) { floats[property] = value; }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
        public void SetColor(string property, Color value) { colors[property] = value; }
    }

    public static class RenderSettings
    {
        public static Material skybox = new Material();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public float startSpeed;
        public int particleCount;
        internal bool emissionEnabled = true;
        internal MinMaxCurve emissionRate;
        internal Vector3 shapeBox = Vector3.one;

        /// <summary>
        /// Play and Stop only set isPlaying, and Emit only adds to particleCount, which never
        /// falls; in Unity particles expire after their lifetime.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Emit(int count) { particleCount += count; }

        public EmissionModule emission
        {
            get { return new EmissionModule { system = this }; }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule { system = this }; }
        }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emissionEnabled; }
                set { system.emissionEnabled = value; }
            }

            public MinMaxCurve rate
            {
                get { return system.emissionRate; }
                set { system.emissionRate = value; }
            }
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;

            public Vector3 box
            {
                get { return system.shapeBox; }
                set { system.shapeBox = value; }
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool playOnAwake = true;
        public bool isPlaying;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public void PlayOneShot(AudioClip sound)
        {
            // Writes the clip's name to standard error instead of playing it. Play goes through
            // here too, and isPlaying stays true until Stop, unlike Unity, where it clears when
            // the clip ends.
            Console.Error.WriteLine("sound: " + (sound ? sound.name : "none"));
        }

        public void Play()
        {
            isPlaying = true;
            PlayOneShot(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
