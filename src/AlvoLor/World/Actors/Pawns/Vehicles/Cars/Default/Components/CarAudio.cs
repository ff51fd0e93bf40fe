/*
 * Switches the engine AudioSource component on or off, which stops or allows its playback.
 */
using UnityEngine;

namespace AlvoLor.World.Actors.Pawns.Vehicles.Cars.Default.Components
{
    public class CarAudio : MonoBehaviour
    {
        public AudioSource EngineAudioSource;

        public void SetEngineAudioEnabled(bool isEnabled)
        {
            EngineAudioSource.enabled = isEnabled;
        }
    }
}
