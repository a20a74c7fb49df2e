using UnityEngine;
using Game.Scripts.Helpers;

namespace Game.Scripts.Audio
{
    /// <summary>
    /// Plays the sound effects in Resources/Data/Audio through one AudioSource. It starts muted
    /// when the player has turned sound FX off.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        const string AUDIO_PATH = "Data/Audio/";

        static AudioManager instance;
        AudioSource source;

        public static AudioManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("AudioManager").AddComponent<AudioManager>();
                }
                return instance;
            }
        }

        void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
            source.mute = !PlayerPrefHelper.Instance.GetSoundFXPreference();
        }

        public void PlaySound(string name)
        {
            source.PlayOneShot(Resources.Load<AudioClip>(AUDIO_PATH + name));
        }

        public void SetMuted(bool muted)
        {
            source.mute = muted;
        }
    }
}
