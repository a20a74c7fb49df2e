using UnityEngine;

namespace Game.Scripts.Helpers
{
    /// <summary>
    /// The game's saved settings and values, over PlayerPrefs. Every set is saved at once.
    /// </summary>
    public class PlayerPrefHelper
    {
        const string SOUND_FX_KEY = "soundFX";

        static PlayerPrefHelper instance;

        public static PlayerPrefHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayerPrefHelper();
                }
                return instance;
            }
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Sound FX are on until the player turns them off.
        /// </summary>
        public bool GetSoundFXPreference()
        {
            return GetInt(SOUND_FX_KEY, 1) == 1;
        }

        /// <summary>
        /// 1 for on, 0 for off.
        /// </summary>
        public void SetSoundFXPreference(int value)
        {
            SetInt(SOUND_FX_KEY, value);
        }
    }
}
