/*
 * Each Toggle call flips the Content object's own active flag, which shows or hides it.
 */
using UnityEngine;

namespace DerbyBase.UI.Components.ExpandableMenu
{
    public class ExpandableMenu : MonoBehaviour
    {
        public RectTransform Content;

        public void Toggle()
        {
            Content.gameObject.SetActive(!Content.gameObject.activeSelf);
        }
    }
}
