/*
 * The starting screen. Its one button, Play, opens a GameScreen and then closes the title screen,
 * which destroys the title's object and removes it from ScreenManager.
 */
using UnityEngine;
using Game.Scripts.UI.Widgets;

namespace Game.Scripts.UI.Screens
{
    /// <summary>
    /// The screen that the game starts on. Play opens the game screen.
    /// </summary>
    public class TitleScreen : BaseScreen
    {
        public const string PREFAB_PATH = "Data/UI/Prefabs/TitleScreen/ui_title_screen";

        private const string UI_PLAY_BUTTON = "Play";

        private GenericButton playButton;

        public TitleScreen() : base(PREFAB_PATH) { }

        public override string ScreenName { get { return "TitleScreen"; } }

        public override string Layer { get { return "Title"; } }

        public override void OnLoaded()
        {
            base.OnLoaded();

            playButton = new GenericButton(GetElement(UI_PLAY_BUTTON));
            playButton.Intialize(OnPlayPressed, "POKER_CHIP_1");
        }

        private void OnPlayPressed()
        {
            // The game screen is added before Close, so one screen stays open throughout the
            // switch.
            ScreenManager.Instance.AddScreen(new GameScreen());
            Close(null);
        }
    }
}
