// Plain stand-in for the Unity engine: legacy Animation with its clips, and Animator parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        List<KeyValuePair<string, AnimationClip>> states = new List<KeyValuePair<string, AnimationClip>>();
        string playing;
        AnimationClip playingClip;
        float started;

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new KeyValuePair<string, AnimationClip>(newName, clip));
        }

        public AnimationClip GetClip(string name)
        {
            return states.Find(s => s.Key == name).Value;
        }

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            KeyValuePair<string, AnimationClip> state = states.Find(s => s.Value == clip);
            Begin(state.Key ?? clip.name, clip);
            return true;
        }

        public bool Play(string animation)
        {
            AnimationClip found = GetClip(animation);
            if (found == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            Begin(animation, found);
            return true;
        }

        void Begin(string name, AnimationClip played)
        {
            playing = name;
            playingClip = played;
            started = Time.time;
        }

        public void Stop()
        {
            playing = null;
            playingClip = null;
        }

        public bool isPlaying
        {
            get
            {
                // No curves are sampled: playing only means the clip's length has not yet passed
                // in game time, or lasts forever in the looping modes.
                return playingClip != null && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || Time.time - started < playingClip.length);
            }
        }

        public string playingState
        {
            get { return isPlaying ? playing : null; }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && playing == name;
        }
    }

    public class Animator : Behaviour
    {
        public List<string> trueBools { get; } = new List<string>();

        public string playedState { get; private set; }

        public void SetBool(string name, bool value)
        {
            trueBools.Remove(name);
            if (value)
            {
                trueBools.Add(name);
            }
        }

        public bool GetBool(string name)
        {
            return trueBools.Contains(name);
        }

        /// <summary>
        /// Only the state name is recorded for reading back; layer and normalizedTime are ignored
        /// and no state is entered, unlike Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            playedState = stateName;
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            playedState = stateNameHash.ToString();
        }
    }
}
