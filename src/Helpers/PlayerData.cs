namespace Game.Scripts.Helpers
{
    /// <summary>
    /// The player's saved state.
    /// </summary>
    public class PlayerData
    {
        const int NEW_PLAYER_CREDITS = 100;

        static PlayerData instance;

        public static PlayerData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayerData();
                }
                return instance;
            }
        }

        /// <summary>
        /// The credits that GameScreen.SavePlayerCredits saves under "playerCredits".
        /// </summary>
        public int Credits
        {
            get { return PlayerPrefHelper.Instance.GetInt("playerCredits", NEW_PLAYER_CREDITS); }
        }
    }
}
