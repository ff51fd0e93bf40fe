// Stand-in for Unity's camera, canvas, sprites, audio and legacy animation (states advance with game time).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Returns the first enabled camera of any tag; Unity's Camera.main only considers
                // cameras tagged MainCamera.
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only sets the flag, which then stays true, and no sound plays; Unity clears
            // isPlaying when a non-looping clip ends.
            isPlaying = true;
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
    }

    public class AnimationState
    {
        public float length;
        public bool playing;
        private float startTime;
        private float startPosition;
        private float currentSpeed = 1;

        public float normalizedTime
        {
            get { return playing ? (startPosition + (Time.time - startTime) * currentSpeed) / length : 0; }
        }

        public float speed
        {
            set
            {
                startPosition = normalizedTime * length;
                startTime = Time.time;
                currentSpeed = value;
            }
        }

        public void Rewind()
        {
            playing = true;
            startPosition = 0;
            startTime = Time.time;
        }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length };
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return states.TryGetValue(name, out state) ? state : null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values)
                {
                    if (state.playing && state.normalizedTime < 1)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool Play(string animation)
        {
            AnimationState played = this[animation];
            if (played == null)
            {
                return false;
            }
            Stop();
            played.Rewind();
            return true;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            // Ignores fadeLength and switches at once; Unity blends from the current animation
            // over that time.
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.playing = false;
            }
        }
    }
}
