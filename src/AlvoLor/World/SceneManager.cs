/*
 * Static shortcut to the active scene in UnityEngine.SceneManagement, used to compare scene names.
 */
using UnityEngine.SceneManagement;

namespace AlvoLor.World
{
    public static class SceneManager
    {
        public static Scene ActiveScene
        {
            get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene(); }
        }
    }
}
