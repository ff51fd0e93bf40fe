/*
 * Exposes this component's transform cast to RectTransform; the cast throws when there is none.
 */
using UnityEngine;

namespace AlvoLor.UI.Components.Minimap
{
    public class Minimap : MonoBehaviour
    {
        public RectTransform RectTransform
        {
            get { return (RectTransform)transform; }
        }
    }
}
