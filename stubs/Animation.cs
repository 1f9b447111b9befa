// Stand-in for Unity's legacy Animation component, its states, clips and curves: clips are timed
// (StandIn.Host advances them each frame) and a clip that plays prints its name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class AnimationClip : Object {
        public float length;
    }

    public class AnimationState {
        public string name;
        public float time;
        public float speed = 1;
        public float length;
        internal bool playing;
    }

    public class Animation : Behaviour {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] {
            get { return states.Find(s => s.name == name); }
        }

        public bool isPlaying {
            get { return states.Exists(s => s.playing); }
        }

        public void AddClip(AnimationClip clip, string newName) {
            states.Add(new AnimationState { name = newName, length = clip.length });
        }

        /// <summary>
        /// A name with no state throws here, because the indexer gives null, whereas Unity returns
        /// false.
        /// </summary>
        public bool IsPlaying(string name) {
            return this[name].playing;
        }

        public IEnumerator GetEnumerator() {
            return states.GetEnumerator();
        }

        /// <summary>
        /// Plays the first added state, whereas Unity's Play() plays the component's default clip;
        /// with no states it does nothing.
        /// </summary>
        public void Play() {
            if (states.Count > 0)
                Play(states[0].name);
        }

        /// <summary>
        /// Stops the other clips and plays this one from its state's time.
        /// </summary>
        public void Play(string animation) {
            foreach (AnimationState state in states)
                state.playing = state.name == animation;
            // Unlike Unity, each play is also printed to the console.
            Console.WriteLine("animation: " + animation);
        }

        public void Stop() {
            foreach (AnimationState state in states) {
                state.playing = false;
                state.time = 0;
            }
        }

        internal void Step(float deltaTime) {
            foreach (AnimationState state in states) {
                if (state.playing)
                    state.time += deltaTime * state.speed;
                if (state.playing && state.time >= state.length) {
                    state.playing = false;
                    state.time = 0;
                }
            }
        }
    }

    public struct Keyframe {
        public float time;
        public float value;

        public Keyframe(float time, float value) {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// Straight lines between its keys, flat before the first and after the last.
    /// </summary>
    public class AnimationCurve {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) {
            this.keys = keys;
        }

        public float Evaluate(float time) {
            for (int i = 1; i < keys.Length; i++) {
                if (time < keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            }
            return keys[keys.Length - 1].value;
        }
    }
}
