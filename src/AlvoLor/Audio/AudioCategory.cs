/*
 * Names the audio categories AudioManager tracks; only Music is defined.
 */
namespace AlvoLor.Audio
{
    public enum AudioCategory
    {
        Music
    }
}
