/*
 * Holds a tutorial message's text; the anchor, pivot, position and width properties are never
 * assigned, so they stay zero.
 */
using UnityEngine;

namespace DerbyBase.Tutorial
{
    public class TutorialMessage
    {
        public TutorialMessage(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
        public Vector2 Anchor { get; }
        public Vector2 Pivot { get; }
        public Vector2 Position { get; }
        public float MaxWidth { get; }
    }
}
