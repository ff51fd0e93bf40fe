/*
 * When the local player dies, opens the death cam menu on the current main window and passes it
 * the respawn time.
 */
using AlvoLor.UI.Menus;
using Derby.UI.Menus.VR;
using DerbyBase.Gameplay.GameModes.Derby;

namespace Derby.Gameplay.GameModes
{
    public class VrDeathmatchGameMode : DerbyGameMode
    {
        protected override void OnLocalPlayerDied(float respawnTime)
        {
            MenuManager.ActivateMenu<VrDeathCamMenu>().RespawnTime = respawnTime;
        }
    }
}
