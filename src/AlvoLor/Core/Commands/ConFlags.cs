/*
 * Flags accepted by ConCommand's constructor; only None is defined.
 */
namespace AlvoLor.Core.Commands
{
    public enum ConFlags
    {
        None
    }
}
