/*
 * A popup whose two ad buttons show Unity ads and pay credits from inside the result callback,
 * through the GameScreen that ScreenManager holds at that moment; Close only removes the popup.
 * Each element name below must match a child of the prefab, since GetElement looks them up by
 * name.
 */
using UnityEngine.Advertisements;
using Game.Scripts.UI.Widgets;

namespace Game.Scripts.UI.Screens
{
    /// <summary>
    /// Credits for watching ads, paid through the open GameScreen's reward callbacks.
    /// </summary>
    public class GetMoreScreen : BaseScreen
    {
        public const string PREFAB_PATH = "Data/UI/Prefabs/GetMoreScreen/ui_get_more_screen";

        private const string UI_WATCH_AD_BUTTON = "Watch Ad";
        private const string UI_WATCH_VIDEO_BUTTON = "Watch Video";
        private const string UI_CLOSE_BUTTON = "Close";
        private const string REWARDED_AD_PLACEMENT = "rewardedVideo";
        private const string VIDEO_AD_PLACEMENT = "video";

        private GenericButton watchAdButton;
        private GenericButton watchVideoButton;
        private GenericButton closeButton;

        public GetMoreScreen() : base(PREFAB_PATH) { }

        public override string ScreenName { get { return "GetMoreScreen"; } }

        public override string Layer { get { return "Popup"; } }

        public override void OnLoaded()
        {
            base.OnLoaded();

            watchAdButton = new GenericButton(GetElement(UI_WATCH_AD_BUTTON));
            watchAdButton.Intialize(OnWatchAdPressed, "HOLD_BUTTON");

            watchVideoButton = new GenericButton(GetElement(UI_WATCH_VIDEO_BUTTON));
            watchVideoButton.Intialize(OnWatchVideoPressed, "HOLD_BUTTON");

            closeButton = new GenericButton(GetElement(UI_CLOSE_BUTTON));
            closeButton.Intialize(() => { Close(null); }, "HOLD_BUTTON");
        }

        /// <summary>
        /// Gives null when no screen named GameScreen is open, and the callbacks use the result
        /// directly, so a GameScreen must be open when an ad reports Finished or Skipped.
        /// </summary>
        private GameScreen GetGameScreen()
        {
            return ScreenManager.Instance.GetScreen("GameScreen") as GameScreen;
        }

        /// <summary>
        /// A finished ad pays in full, a skipped one in part, a failed one nothing.
        /// </summary>
        private void OnWatchAdPressed()
        {
            var options = new ShowOptions();
            // The callback runs when the ad service reports a result, which can be after Show
            // returns. The GameScreen is looked up at that point, not when the button is pressed.
            // Failed matches no case, so nothing is paid.
            options.resultCallback = result =>
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        GetGameScreen().RewardPlayerCredits();
                        break;
                    case ShowResult.Skipped:
                        GetGameScreen().PartialRewardPlayerCredits();
                        break;
                }
            };
            Advertisement.Show(REWARDED_AD_PLACEMENT, options);
        }

        /// <summary>
        /// Unlike the rewarded placement, this one pays only for a finished video, through
        /// VideoAdPlayerCredits; Skipped and Failed pay nothing.
        /// </summary>
        private void OnWatchVideoPressed()
        {
            var options = new ShowOptions();
            options.resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    GetGameScreen().VideoAdPlayerCredits();
                }
            };
            Advertisement.Show(VIDEO_AD_PLACEMENT, options);
        }
    }
}
