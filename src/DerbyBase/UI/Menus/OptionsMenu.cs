/*
 * A Menu subclass that adds no members of its own.
 */
using AlvoLor.UI.Menus;

namespace DerbyBase.UI.Menus
{
    public class OptionsMenu : Menu
    {
    }
}
