using System;
using System.Globalization;
using Game.Scripts.Helpers;

namespace Game.Scripts.Monetization
{
    /// <summary>
    /// The free bonus that can be collected once an hour. The time of the next one is saved.
    /// </summary>
    public class TimedBonusManager
    {
        const string NEXT_TIME_BONUS_KEY = "nextTimeBonus";
        static readonly TimeSpan BONUS_INTERVAL = TimeSpan.FromHours(1);

        static TimedBonusManager instance;

        public static TimedBonusManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TimedBonusManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// True for a new player and once the saved time of the next bonus has passed.
        /// </summary>
        public bool ReadyToCollect
        {
            get { return TimeLeft() <= TimeSpan.Zero; }
        }

        public void SetNextTimeBonus()
        {
            string nextTime = (DateTime.UtcNow + BONUS_INTERVAL).ToString("o", CultureInfo.InvariantCulture);
            PlayerPrefHelper.Instance.SetString(NEXT_TIME_BONUS_KEY, nextTime);
        }

        /// <summary>
        /// The time left as hh:mm:ss, or COLLECT when the bonus is ready.
        /// </summary>
        public string GetFormattedTime()
        {
            TimeSpan timeLeft = TimeLeft();
            return timeLeft <= TimeSpan.Zero ? "COLLECT" : timeLeft.ToString(@"hh\:mm\:ss");
        }

        TimeSpan TimeLeft()
        {
            string nextTime = PlayerPrefHelper.Instance.GetString(NEXT_TIME_BONUS_KEY, string.Empty);
            if (nextTime.Length == 0)
            {
                return TimeSpan.Zero;
            }
            return DateTime.Parse(nextTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) - DateTime.UtcNow;
        }
    }
}
