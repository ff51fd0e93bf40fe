/*
 * Exposes the shared UiManager instance cast to DerbyUiManager; an instance of another type makes
 * the cast throw.
 */
using AlvoLor.Core;
using AlvoLor.UI;

namespace DerbyBase.UI
{
    public class DerbyUiManager : UiManager
    {
        public new static DerbyUiManager Instance
        {
            get { return (DerbyUiManager)Manager<UiManager>.Instance; }
        }
    }
}
