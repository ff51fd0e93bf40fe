/*
 * Plays the menu camera's animation clips in random order on an Animation component added to the
 * main camera. OnEnable stops any playing clip and starts a random one. Update watches the stored
 * AnimationState and switches clips once 95% of the current one has played. The current clip is
 * never repeated when more than one clip exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Derby.UI {
    public class MenuCameraAnimator : MonoBehaviour {
        public float AnimationSpeed = 1;
        public List<AnimationClip> AnimationClips;

        private AnimationState animationState;
        /// <summary>
        /// -1 means no clip has played yet, so the first pick may choose any index.
        /// </summary>
        private int currentClipIndex = -1;

        public Animation Animation { get; private set; }

        public AnimationClip CurrentAnimationClip {
            get { return AnimationClips[currentClipIndex]; }
        }

        protected virtual void Awake() {
            Animation = Camera.main.TryAddComponent<Animation>();
        }

        protected virtual void OnEnable() {
            Animation.Stop();
            PlayRandomClip(false);
        }

        protected virtual void Update() {
            if (!Animation.isPlaying) {
                return;
            }

            // Are we at the end of the clip?
            float normalizedTime = animationState.normalizedTime;
            // Switching at 0.95 rather than 1 starts the next clip before the current one
            // finishes.
            if (normalizedTime >= 0.95f) {
                PlayRandomClip(false);
            }
        }
        
        private void PlayClip(int index, bool crossFade, float crossFadeTime = 0.3f) {
            if (index < 0 || index > AnimationClips.Count - 1) {
                return;
            }

            currentClipIndex = index;
            if (crossFade) {
                Animation.CrossFade(CurrentAnimationClip.name, crossFadeTime);
            }
            else {
                Animation.Play(CurrentAnimationClip.name);
            }
            AnimationState state = Animation[CurrentAnimationClip.name];
            state.speed = AnimationSpeed;
        }

        /// <summary>
        /// With three clips and index 1 playing, the candidates are 0 and 2. With a single clip,
        /// that clip is picked again.
        /// </summary>
        public void PlayRandomClip(bool crossFade, float crossFadeTime = 0.3f) {
            // Get a random clip that isn't the one currently playing.
            bool multipleClips = AnimationClips.Count > 1;
            List<int> clipIndicesLeft = new List<int>();
            for (var i = 0; i < AnimationClips.Count; i++) {
                if (i == currentClipIndex && multipleClips) {
                    continue;
                }
                clipIndicesLeft.Add(i);
            }
            int newClipIndex = clipIndicesLeft[UnityEngine.Random.Range(0, clipIndicesLeft.Count)];

            PlayClip(newClipIndex, crossFade, crossFadeTime);
            animationState = Animation[CurrentAnimationClip.name];
        }
    }
}
