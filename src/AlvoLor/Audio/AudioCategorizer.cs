/*
 * Each frame sets the sibling AudioSource's volume to AudioManager's current volume for Category.
 */
using UnityEngine;

namespace AlvoLor.Audio
{
    public class AudioCategorizer : MonoBehaviour
    {
        public AudioCategory Category { get; set; }

        protected virtual void Update()
        {
            GetComponent<AudioSource>().volume = AudioManager.GetVolume(Category);
        }
    }
}
