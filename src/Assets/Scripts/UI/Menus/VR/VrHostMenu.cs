/*
 * Uses HostMenu unchanged under a VR-specific type name.
 */
using DerbyBase.UI.Menus.Multiplayer;
using AlvoLor.UI;

namespace Derby.UI.Menus.VR
{
	public class VrHostMenu : HostMenu
	{
	}
}
