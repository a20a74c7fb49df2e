/*
 * Shows the sound FX setting as a toggle. The saved value sets its first state, and each press
 * flips it, saves it as 1 or 0, mutes or unmutes AudioManager's source and rewrites the label.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Scripts.Audio;
using Game.Scripts.Helpers;
using Game.Scripts.UI.Widgets;

namespace Game.Scripts.UI.Screens
{
    /// <summary>
    /// The game's one setting, the sound FX preference.
    /// </summary>
    public class OptionsScreen : BaseScreen
    {
        public const string PREFAB_PATH = "Data/UI/Prefabs/OptionsScreen/ui_options_screen";

        private const string UI_SOUND_BUTTON = "Sound";
        private const string UI_CLOSE_BUTTON = "Close";

        private ToggleButton soundButton;
        private GenericButton closeButton;
        private Text soundText;

        public OptionsScreen() : base(PREFAB_PATH) { }

        public override string ScreenName { get { return "OptionsScreen"; } }

        public override string Layer { get { return "Popup"; } }

        public override void OnLoaded()
        {
            base.OnLoaded();

            GameObject soundElement = GetElement(UI_SOUND_BUTTON);
            soundButton = new ToggleButton(soundElement);
            // The saved preference is applied before UpdateSoundText runs, so the first label
            // matches it: a new player with no saved key sees SOUND: ON.
            soundButton.Toggle(PlayerPrefHelper.Instance.GetSoundFXPreference());
            soundButton.Intialize(OnSoundPressed, "HOLD_BUTTON");
            // The label is the Text on the button's own object, so the prefab must give the Sound
            // element a Text component.
            soundText = soundElement.GetComponent<Text>();
            UpdateSoundText();

            closeButton = new GenericButton(GetElement(UI_CLOSE_BUTTON));
            closeButton.Intialize(() => { Close(null); }, "HOLD_BUTTON");
        }

        /// <summary>
        /// Toggled true means sound on, so mute is its inverse.
        /// </summary>
        private void OnSoundPressed()
        {
            // The flip has to come first because the save, the mute and the label all read the new
            // state. For example, from on, Toggled becomes false, 0 is saved and the source is
            // muted.
            soundButton.Toggled = !soundButton.Toggled;
            PlayerPrefHelper.Instance.SetSoundFXPreference(soundButton.Toggled ? 1 : 0);
            AudioManager.Instance.SetMuted(!soundButton.Toggled);
            UpdateSoundText();
        }

        private void UpdateSoundText()
        {
            soundText.text = soundButton.Toggled ? "SOUND: ON" : "SOUND: OFF";
        }
    }
}
