/*
 * Loads an image from a URL into the RawImage. The download coroutine is run on the
 * VrDerbyUiManager instance instead of on this component.
 */
using System.Collections;
using Derby.VR.UI;
using AlvoLor.UI.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.UI.Components
{
    public class PromoImageBoard : MonoBehaviour
    {
        // ------------------ Unity fields ------------------
        public RawImage Image;
        public Button Button;

        // ------------------ Methods ------------------
        protected virtual void Awake()
        {
           
        }

        public void SetTextureAsync(string url)
        {
            // Because the manager owns the coroutine, disabling this object does not stop the
            // download.
            VrDerbyUiManager.Instance.StartCoroutine(DownloadTexture(url));
        }

        private IEnumerator DownloadTexture(string url)
        {
            WWW www = new WWW(url);
            // Waits until the WWW request finishes before the texture is read.
            yield return www;

            Image.texture = www.texture;
        }
    }//end of class
} // end of namespace
