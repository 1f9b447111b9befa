// Stand-in for Unity's sound and look: AudioSource and AudioClip (timed by StandIn.Host), particles,
// renderers, materials, the camera, UI Image and the BlurOptimized image effect. Nothing is drawn
// or heard: a sound or particles that play print a line.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class AudioClip : Object {
        public float length;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        float playedTime;

        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            playedTime = 0;
            Console.WriteLine(FormattableString.Invariant($"sound: {clip?.name} (volume {volume}{(mute ? ", muted" : "")})"));
        }

        public void Stop() {
            isPlaying = false;
        }

        internal void Step(float deltaTime) {
            playedTime += deltaTime;
            if (clip == null || playedTime >= clip.length)
                isPlaying = false;
        }
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }

        public void Play() {
            Play(true);
        }

        /// <summary>
        /// withChildren is ignored here, so only this system plays; Unity's
        /// ParticleSystem.Play(true) also plays the child particle systems.
        /// </summary>
        public void Play(bool withChildren) {
            isPlaying = true;
            Console.WriteLine("particles: " + gameObject.name + " at " + transform.position);
        }
    }

    public class Texture : Object {
    }

    public class Sprite : Object {
    }

    public class Material : Object {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) {
            textures[name] = value;
        }

        public Texture GetTexture(string name) {
            return textures.GetValueOrDefault(name);
        }
    }

    public class ParticleSystemRenderer : Component {
        public Material material = new Material();
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    public class TrailRenderer : Component {
        public Color startColor;
        public Color endColor;
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5;
    }
}

namespace UnityEngine.UI {
    public class Image : Behaviour {
        /// <summary>
        /// color starts as all zeros (transparent black) here, while Unity's Image starts white.
        /// </summary>
        public Color color;
    }
}

namespace UnityStandardAssets.ImageEffects {
    public class BlurOptimized : UnityEngine.Behaviour {
        public float blurSize;
    }
}
