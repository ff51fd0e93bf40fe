/*
 * Manager that holds the shared LevelRotation, created along with the component.
 */
using AlvoLor.Core;

namespace DerbyBase.Gameplay
{
    public class DerbyGameTypeManager : Manager<DerbyGameTypeManager>
    {
        public LevelRotation LevelRotation = new LevelRotation();
    }
}
