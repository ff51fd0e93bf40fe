/*
 * Names a scene by its file name; LevelRotation and DerbyGameRules keep lists of these.
 */
namespace AlvoLor.World
{
    public class SceneInfo
    {
        public string FileName;
    }
}
