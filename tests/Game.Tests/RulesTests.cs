/*
 * Checks HandEvaluator on fixed hands written as short text, and CardDeck on a full shuffled deal.
 * Each hand string is parsed into Card objects by ParseCard, ranked, and both its combination name
 * and display text compared.
 */
using System;
using System.Linq;
using Game.Scripts.Poker;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: ranking a hand, and the deck.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// The edge rows: an ace-low straight and a mixed-suit ten-to-ace both rank STRAIGHT, a
        /// pair of aces counts as jacks or better, and a pair of tens ranks NONE with an empty
        /// description.
        /// </summary>
        [Theory]
        [InlineData("10C JC QC KC AC", "ROYAL_FLUSH", "ROYAL FLUSH")]
        [InlineData("9H 10H JH QH KH", "STRAIGHT_FLUSH", "STRAIGHT FLUSH")]
        [InlineData("7C 7D 7H 7S 2C", "FOUR_OF_A_KIND", "FOUR OF A KIND")]
        [InlineData("3C 3D 3H 9S 9C", "FULL_HOUSE", "FULL HOUSE")]
        [InlineData("2D 5D 9D JD KD", "FLUSH", "FLUSH")]
        [InlineData("5C 6D 7H 8S 9C", "STRAIGHT", "STRAIGHT")]
        [InlineData("AC 2D 3H 4S 5C", "STRAIGHT", "STRAIGHT")]
        [InlineData("10C JD QC KC AC", "STRAIGHT", "STRAIGHT")]
        [InlineData("QC QD QH 4S 9C", "THREE_OF_A_KIND", "THREE OF A KIND")]
        [InlineData("4C 4D 8H 8S KC", "TWO_PAIR", "TWO PAIRS")]
        [InlineData("JC JD 3H 6S 9C", "JACKS_OR_BETTER", "JACKS OR BETTER")]
        [InlineData("AC AD 3H 6S 9C", "JACKS_OR_BETTER", "JACKS OR BETTER")]
        [InlineData("10C 10D 3H 6S 9C", "NONE", "")]
        [InlineData("2C 5D 8H JS KC", "NONE", "")]
        public void EvaluateHandRanksAndNamesTheHand(string hand, string combination, string description)
        {
            var evaluator = new HandEvaluator();

            Assert.Equal(combination, evaluator.EvaluateHand(hand.Split(' ').Select(ParseCard).ToArray()).ToString());
            Assert.Equal(description, evaluator.GetHandDescription());
        }

        [Fact]
        public void DeckDealsFiftyTwoDifferentCardsThenThrows()
        {
            var deck = new CardDeck();
            deck.Initialize();
            deck.Shuffle();

            // Exactly 52 draws must give 52 distinct suit and value pairs, and a 53rd draw throws.
            var cards = Enumerable.Range(0, 52).Select(_ => deck.GetNextCard()).ToList();

            Assert.Equal(52, cards.Select(card => (card.suit, card.value)).Distinct().Count());
            Assert.Throws<ArgumentOutOfRangeException>(() => deck.GetNextCard());
        }

        static Card ParseCard(string text)
        {
            string[] values = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
            var card = new Card();
            // Relies on the Value enum running up from ACE in the order of the values array: "10C"
            // gives "10", index 9, so ACE + 9.
            card.value = Card.Value.ACE + Array.IndexOf(values, text.Substring(0, text.Length - 1));
            // The last character picks the suit by its place in "HDCS"; any other letter falls
            // through to SPADES.
            card.suit = "HDCS".IndexOf(text[text.Length - 1]) switch
            {
                0 => Card.Suit.HEARTS,
                1 => Card.Suit.DIAMONDS,
                2 => Card.Suit.CLUBS,
                _ => Card.Suit.SPADES,
            };
            return card;
        }
    }
}
