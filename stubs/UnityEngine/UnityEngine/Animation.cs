// Stand-in for the engine's animation types, plain: nothing moves. Animator keeps its parameters and
// has a blank controller that finishes every animation at once: its current state answers to any
// name and lasts 0 seconds. Animation (legacy) keeps a blank state per clip name asked for.
// AnimationCurve and Gradient are blank: 0 and white everywhere.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>
        /// The same id for the same name (FNV-1a of its characters).
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { object value; return parameters.TryGetValue(StringToHash(name), out value) && (bool)value; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }

        /// <summary>
        /// The blank controller takes the trigger at once.
        /// </summary>
        public void SetTrigger(string name)
        {
        }

        public void Play(string stateName)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public struct AnimatorStateInfo
    {
        public float length { get { return 0f; } }

        public bool IsName(string name) { return true; }
    }

    public sealed class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public static implicit operator bool(AnimationState exists) { return exists != null; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();

        /// <summary>
        /// The state of that clip; a blank clip's state is made for a name not seen before.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = states.Find(s => s.name == name);
                if (state == null)
                {
                    state = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                    states.Add(state);
                }
                return state;
            }
        }

        public bool Play(string animation)
        {
            this[animation].enabled = true;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }

    [Serializable]
    public class AnimationCurve
    {
        public float Evaluate(float time) { return 0f; }
    }

    [Serializable]
    public class Gradient
    {
        public Color Evaluate(float time) { return Color.white; }
    }
}
