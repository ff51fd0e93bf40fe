// Stand-in for Unity's renderer: a text dump of what is visible (canvases with their texts, buttons, bars and images; audio playing). A canvas whose header is null is not drawn.
using System;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Renders the screen as text for the tests' assertions. It walks a snapshot of the root
    /// objects and descends through active objects until it reaches a Canvas, then lists that
    /// canvas's subtree, then adds playing audio. A button prints as its name, its first child
    /// Text, "(off)" when not interactable and the fill of an active filled child Image, and its
    /// children are not listed again. Texts with zero alpha are skipped, and newlines inside a text
    /// print as " / ".
    /// </summary>
    public static class TextRenderer
    {
        public static string Render(Func<GameObject, string> canvasHeader)
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    FindCanvases(go, canvasHeader, screen);
                }
            }
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                if (source.enabled && source.isPlaying && source.clip != null)
                {
                    screen.AppendFormat("audio: {0} {1:0}%\n", source.clip.name, source.volume * 100);
                }
            }
            return screen.ToString();
        }

        private static void FindCanvases(GameObject go, Func<GameObject, string> canvasHeader, StringBuilder screen)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            if (go.GetComponent<Canvas>() != null)
            {
                string header = canvasHeader(go);
                if (header == null)
                {
                    return;
                }
                screen.AppendLine(header);
                foreach (Transform child in go.transform.children)
                {
                    Dump(child.gameObject, screen);
                }
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                FindCanvases(child.gameObject, canvasHeader, screen);
            }
        }

        private static void Dump(GameObject go, StringBuilder screen)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            Selectable selectable = go.GetComponent<Selectable>();
            if (selectable is Button)
            {
                Text label = go.GetComponentInChildren<Text>();
                Image overlay = null;
                foreach (Transform child in go.transform.children)
                {
                    Image image = child.gameObject.GetComponent<Image>();
                    overlay = image != null && image.type == Image.Type.Filled && image.fillAmount > 0 && child.gameObject.activeInHierarchy ? image : overlay;
                }
                screen.AppendFormat("  [{0}]{1}{2}{3}\n", go.name, label != null && label.text.Length > 0 ? " " + label.text : "",
                    selectable.interactable ? "" : " (off)", overlay != null ? string.Format(" {0:0}%", overlay.fillAmount * 100) : "");
                return;
            }
            if (selectable is InputField input)
            {
                screen.AppendFormat("  {0}: [{1}]\n", go.name, input.text);
                return;
            }
            foreach (Component c in go.components)
            {
                Graphic graphic = c as Graphic;
                if (graphic == null || !graphic.enabled || graphic is Text && graphic.color.a <= 0)
                {
                    continue;
                }
                Text text = graphic as Text;
                Image img = graphic as Image;
                RawImage raw = graphic as RawImage;
                if (text != null && text.text.Length > 0)
                {
                    screen.AppendFormat("  {0}: {1}\n", go.name, text.text.Replace("\n", " / "));
                }
                else if (img != null && img.type == Image.Type.Filled)
                {
                    screen.AppendFormat("  {0}: {1:0}%\n", go.name, img.fillAmount * 100);
                }
                else if (img != null && img.sprite != null)
                {
                    screen.AppendFormat("  {0}: <{1}>\n", go.name, img.sprite.name);
                }
                else if (raw != null && raw.texture != null)
                {
                    screen.AppendFormat("  {0}: texture {1}x{2}\n", go.name, raw.texture.width, raw.texture.height);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Dump(child.gameObject, screen);
            }
        }
    }
}
