/*
 * Holds an ordered list of scenes, empty at creation.
 */
using System.Collections.Generic;
using AlvoLor.World;

namespace DerbyBase.Gameplay
{
    public class LevelRotation
    {
        public List<SceneInfo> Levels = new List<SceneInfo>();
    }
}
