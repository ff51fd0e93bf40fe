/*
 * Small coroutine-based UI animations: fading a button's image, pulsing a graphic's scale, and a
 * fade-in, hold and fade-out sequence. The coroutines run through UiManager, keyed by the
 * graphic's GameObject. FadeButton and FadeInOut first stop anything already registered for that
 * object, while Pulsate runs alongside it. FadeIn only returns an enumerator and leaves starting
 * it to the caller.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AlvoLor.UI
{
    public static class UiEffects
    {
        public static void FadeButton(Button button, bool visible, float speed)
        {
            // Interactivity switches at once; only the visuals fade.
            button.interactable = visible;
            UiManager.StopUiCoroutines(button.gameObject);
            UiManager.StartUiCoroutine(Fade(button.image, visible ? 1 : 0, speed), button.gameObject);
        }

        public static void Pulsate(Graphic graphic, float period, float duration, Vector3 scale)
        {
            UiManager.StartUiCoroutine(PulsateRoutine(graphic, period, duration, scale), graphic.gameObject);
        }

        public static void FadeInOut(Graphic graphic, float fadeIn, float stay, float fadeOut, Vector3 fromScale, Vector3 toScale, Action onComplete = null)
        {
            UiManager.StopUiCoroutines(graphic.gameObject);
            UiManager.StartUiCoroutine(FadeInOutRoutine(graphic, fadeIn, stay, fadeOut, fromScale, toScale, onComplete), graphic.gameObject);
        }

        /// <summary>
        /// Reports progress toward 1 and a scale moving from fromScale toward one each frame, then
        /// makes a final exact call with 1 and one; a duration of zero or less skips straight to
        /// that call.
        /// </summary>
        public static IEnumerator FadeIn(float duration, Vector3 fromScale, Action<float, Vector3> onUpdate, Action onComplete)
        {
            for (float time = 0; time < duration; time += Time.deltaTime)
            {
                onUpdate(time / duration, Vector3.Lerp(fromScale, Vector3.one, time / duration));
                yield return null;
            }
            onUpdate(1, Vector3.one);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private static IEnumerator Fade(Graphic graphic, float alpha, float speed)
        {
            // Moves alpha toward the target by at most speed*deltaTime per frame. For example,
            // speed 2 with 0.02 s frames moves 0.04, so going from 1 to 0 takes 25 frames. Stops
            // within 0.001 of the target or once the graphic is destroyed.
            while (graphic != null && Math.Abs(graphic.color.a - alpha) > 0.001f)
            {
                SetAlpha(graphic, graphic.color.a + Mathf.Clamp(alpha - graphic.color.a, -speed * Time.deltaTime, speed * Time.deltaTime));
                yield return null;
            }
        }

        private static IEnumerator PulsateRoutine(Graphic graphic, float period, float duration, Vector3 scale)
        {
            for (float time = 0; time < duration && graphic != null; time += Time.deltaTime)
            {
                // A cosine wave that rises from 0 to 1 at half a period and falls back to 0, so
                // the scale peaks at the given value mid-cycle.
                float wave = (1 - (float)Math.Cos(time * 2 * Math.PI / period)) / 2;
                graphic.transform.localScale = Vector3.Lerp(Vector3.one, scale, wave);
                yield return null;
            }
        }

        private static IEnumerator FadeInOutRoutine(Graphic graphic, float fadeIn, float stay, float fadeOut, Vector3 fromScale, Vector3 toScale, Action onComplete)
        {
            for (float time = 0; time < fadeIn; time += Time.deltaTime)
            {
                SetAlpha(graphic, time / fadeIn);
                graphic.transform.localScale = Vector3.Lerp(fromScale, toScale, time / fadeIn);
                yield return null;
            }
            // Snaps to the exact end values, since the loop stops short of 1.
            SetAlpha(graphic, 1);
            graphic.transform.localScale = toScale;
            yield return new WaitForSeconds(stay);
            for (float time = 0; time < fadeOut; time += Time.deltaTime)
            {
                SetAlpha(graphic, 1 - time / fadeOut);
                yield return null;
            }
            SetAlpha(graphic, 0);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private static void SetAlpha(Graphic graphic, float alpha)
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
    }
}
