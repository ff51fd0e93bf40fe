/*
 * A UI Button that finds the first Text among its children on every access.
 */
using UnityEngine.UI;

namespace AlvoLor.UI.Components
{
    public class NpButton : Button
    {
        public Text Text
        {
            get { return GetComponentInChildren<Text>(); }
        }
    }
}
