/*
 * Reasons passed to Client.Stop and kept in Client.DisconnectReason.
 */
namespace AlvoLor.Networking
{
    public enum DisconnectReason
    {
        None,
        Timeout,
        Kicked,
        UserKicked,
        Pause,
        ServerRestart
    }
}
