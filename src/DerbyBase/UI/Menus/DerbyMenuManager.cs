/*
 * Exposes the shared MenuManager instance cast to DerbyMenuManager, and adds a player profile bar
 * hook that does nothing unless overridden.
 */
using AlvoLor.Core;
using AlvoLor.UI.Menus;

namespace DerbyBase.UI.Menus
{
    public class DerbyMenuManager : MenuManager
    {
        public new static DerbyMenuManager Instance
        {
            get { return (DerbyMenuManager)Manager<MenuManager>.Instance; }
        }

        public virtual void ShowPlayerProfileBar()
        {
        }
    }
}
