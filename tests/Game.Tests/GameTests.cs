using System.Linq;
using System.Reflection;
using Game.Scripts.Poker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each job as the player runs it: the stand-in's boot, clicks and runs until idle, from
    /// cleared PlayerPrefs.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so this runs before each one; DeleteAll also drops
        /// whatever was read from the prefs file.
        /// </summary>
        public GameTests()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
        }

        static void Boot()
        {
            Engine.Boot(Assembly.Load("Game"));
        }

        /// <summary>
        /// Credits are stored before Boot so they are in place when the game starts; Play then
        /// leaves the title screen.
        /// </summary>
        static void OpenGame(int credits)
        {
            PlayerPrefs.SetInt("playerCredits", credits);
            Boot();
            Click("Play");
        }

        /// <summary>
        /// Fails with the path as message when Engine.Click returns false, then runs to idle so the
        /// click's coroutines finish before texts are read.
        /// </summary>
        static void Click(string path)
        {
            Assert.True(Engine.Click(path), path);
            Engine.RunUntilIdle();
        }

        static string TextOf(string path)
        {
            return Engine.Find(path).GetComponent<Text>().text;
        }

        /// <summary>
        /// -1 tells a missing key from a saved zero.
        /// </summary>
        static int SavedCredits()
        {
            return PlayerPrefs.GetInt("playerCredits", -1);
        }

        [Fact]
        public void StartShowsTitleThenPlayOpensGameWithNewPlayerCredits()
        {
            Boot();
            Assert.NotNull(Engine.Find("Title Screen(Clone)/Play"));

            Click("Play");

            Assert.Null(Engine.Find("Play"));
            Assert.Equal("CREDITS: 100", TextOf("Player Credits"));
            Assert.Equal("BET: 1", TextOf("Player Bet"));
            Assert.Equal("DEAL", TextOf("Deal/Text"));
        }

        [Fact]
        public void BetOneWrapsBetMaxSetsFiveAndOnlyTheBetColumnIsLit()
        {
            OpenGame(100);
            // Each Bet 1 adds one, from 1 up to 5; the press after 5 wraps to 1.
            for (int bet = 2; bet <= 5; bet++)
            {
                Click("Bet 1");
                Assert.Equal("BET: " + bet, TextOf("Player Bet"));
            }
            Click("Bet 1");
            Assert.Equal("BET: 1", TextOf("Player Bet"));

            Click("Bet Max");

            Assert.Equal("BET: 5", TextOf("Player Bet"));
            for (int column = 1; column <= 5; column++)
            {
                // Only the highlight for bet 5 must be found; Find gives null for the other four
                // columns.
                Assert.Equal(column == 5, Engine.Find("Column Highlight - " + column) != null);
            }
        }

        [Fact]
        public void DealTakesTheBetShowsFiveCardsAndNamesTheHand()
        {
            OpenGame(100);
            Click("Bet Max");

            Click("Deal");

            Assert.Equal("CREDITS: 95", TextOf("Player Credits"));
            Assert.Equal(95, SavedCredits());
            Assert.Equal("DRAW", TextOf("Deal/Text"));
            var evaluator = new HandEvaluator();
            evaluator.EvaluateHand(PokerGame.Instance.PlayerHand);
            // The cards are random, so the expected name comes from a separate HandEvaluator run
            // on the same hand.
            Assert.Equal(evaluator.GetHandDescription(), TextOf("Hand Text"));
            Assert.Equal(5, PokerGame.Instance.PlayerHand.Distinct().Count());
            for (int card = 1; card <= 5; card++)
            {
                Assert.NotEmpty(TextOf("Card " + card + "/Card Text"));
            }
            Assert.False(Engine.Click("Bet 1"));
            Assert.False(Engine.Click("Menu"));
        }

        [Fact]
        public void DealWithFewerCreditsThanTheBetIsRefused()
        {
            OpenGame(3);
            Click("Bet Max");

            Click("Deal");

            // 3 credits cannot cover a bet of 5, so nothing is taken and no hand is dealt.
            Assert.Equal("CREDITS: 3", TextOf("Player Credits"));
            Assert.Equal("DEAL", TextOf("Deal/Text"));
        }

        [Fact]
        public void DrawKeepsHeldCardsAndPaysTheHandFromThePayTable()
        {
            OpenGame(100);
            Click("Bet Max");
            Click("Deal");
            // Holding all five keeps every slot through the draw, so the full house written below
            // is what gets scored.
            for (int card = 1; card <= 5; card++)
            {
                Click("Card " + card + "/Button");
            }
            Card[] hand = PokerGame.Instance.PlayerHand;
            hand[0] = NewCard(Card.Value.KING, Card.Suit.CLUBS);
            hand[1] = NewCard(Card.Value.KING, Card.Suit.HEARTS);
            hand[2] = NewCard(Card.Value.KING, Card.Suit.SPADES);
            hand[3] = NewCard(Card.Value.FOUR, Card.Suit.CLUBS);
            hand[4] = NewCard(Card.Value.FOUR, Card.Suit.DIAMONDS);

            Click("Deal");

            Assert.Equal("FULL HOUSE", TextOf("Hand Text"));
            // 95 after the deal plus 45 won at bet 5 gives 140.
            Assert.Equal("CREDITS: 140", TextOf("Player Credits"));
            Assert.Equal("WIN: 45", TextOf("Win Text"));
            Assert.Equal(140, SavedCredits());
            Assert.Equal("DEAL", TextOf("Deal/Text"));

            // The next deal costs 5 again; holding cards 1 and 3 keeps array slots 0 and 2.
            Click("Deal");
            Click("Card 1/Button");
            Click("Card 3/Button");
            Card[] dealt = PokerGame.Instance.PlayerHand.ToArray();
            string[] shown = Enumerable.Range(1, 5).Select(card => TextOf("Card " + card + "/Card Text")).ToArray();

            Click("Deal");

            hand = PokerGame.Instance.PlayerHand;
            Assert.Same(dealt[0], hand[0]);
            Assert.Same(dealt[2], hand[2]);
            Assert.Equal(shown[0], TextOf("Card 1/Card Text"));
            Assert.Equal(shown[2], TextOf("Card 3/Card Text"));
            // Slots 1, 3 and 4 were not held, so each now holds a card object not in the dealt
            // hand.
            Assert.All(new[] { 1, 3, 4 }, index => Assert.DoesNotContain(hand[index], dealt));
        }

        [Fact]
        public void DrawRunsAfterADealThatLeftFewerCreditsThanTheBet()
        {
            OpenGame(5);
            Click("Bet Max");
            Click("Deal");
            // 0 left is below the bet of 5, yet the draw still completes and Menu accepts clicks
            // again.
            Assert.Equal("CREDITS: 0", TextOf("Player Credits"));

            Click("Deal");

            Assert.Equal("DEAL", TextOf("Deal/Text"));
            Assert.True(Engine.Click("Menu"));
        }

        [Fact]
        public void BonusIsCollectedOnceThenRefusedUntilReady()
        {
            OpenGame(100);
            Assert.Equal("COLLECT", TextOf("Bonus Button Text"));

            // The first collect adds 15, taking 100 to 115, and the button turns to a countdown.
            Click("Bonus");

            Assert.Equal("CREDITS: 115", TextOf("Player Credits"));
            Assert.Matches(@"^00:59:\d\d$", TextOf("Bonus Button Text"));

            Click("Bonus");

            Assert.Equal("CREDITS: 115", TextOf("Player Credits"));
        }

        [Fact]
        public void MenuSoundAndGetMoreScreens()
        {
            OpenGame(100);
            Click("Add");
            Click("Watch Ad");
            Assert.Equal("CREDITS: 115", TextOf("Player Credits"));
            Click("Close");
            // Not run to idle here; the Menu click below does, so this collect's 15 is in the
            // saved 115 + 15 = 130.
            Assert.True(Engine.Click("Bonus"));

            Click("Menu");
            Assert.Equal(130, SavedCredits());
            Click("Play");
            Assert.Equal("CREDITS: 130", TextOf("Player Credits"));

            Click("Sound Icon");
            // Drops the lines printed so far, so the check below sees only Bet 1's: with sound
            // off, no sound line, and soundFX saved as 0.
            Engine.TakePrinted();
            Click("Bet 1");
            Assert.Empty(Engine.TakePrinted());
            Assert.Equal(0, PlayerPrefs.GetInt("soundFX", -1));
        }

        static Card NewCard(Card.Value value, Card.Suit suit)
        {
            var card = new Card();
            card.value = value;
            card.suit = suit;
            return card;
        }
    }
}
