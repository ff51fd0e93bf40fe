using System.Globalization;
using UnityEngine;

namespace DerbyBase.Tutorial
{
    public class TutorialMessage
    {
        public TutorialMessage(string[] fields)
        {
            Anchor = ParseVector(fields[1]);
            Pivot = ParseVector(fields[2]);
            Position = ParseVector(fields[3]);
            MaxWidth = float.Parse(fields[4], CultureInfo.InvariantCulture);
            Text = fields[5];
        }

        public string Text { get; private set; }
        public Vector2 Anchor { get; private set; }
        public Vector2 Pivot { get; private set; }
        public Vector2 Position { get; private set; }
        public float MaxWidth { get; private set; }

        private static Vector2 ParseVector(string value)
        {
            string[] parts = value.Split(' ');
            return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }
}
