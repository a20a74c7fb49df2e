/*
 * Sorts a five-card hand into one of the CardCombinations categories. EvaluateHand first clears
 * the flags, groups the cards by rank and collects the distinct suits. It then sets one flag per
 * pattern found and returns the highest category through a fixed priority chain. The flags stay
 * set after the call, so the Has properties and GetHandDescription describe the last evaluated
 * hand and must be read after EvaluateHand; Reset clears them.
 */
using System.Collections.Generic;
using System;

namespace Game.Scripts.Poker
{
    class HandEvaluator
    {
        /// <summary>
        /// Pattern flags from the most recent EvaluateHand. Several can be true at once; a full
        /// house, for example, also sets hasPair and hasThreeOfAKind.
        /// </summary>
        bool hasRoyalStraight = false;
        bool hasStraight = false;
        bool hasFullHouse = false;
        bool hasFlush = false;
        bool hasFourOfAKind = false;
        bool hasThreeOfAKind = false;
        bool hasTwoPairs = false;
        bool hasPair = false;
        bool hasJackPair = false;
        const int CARDS_IN_HAND = 5;
        /// <summary>
        /// Scratch array that TestHand fills and reuses.
        /// </summary>
        Card[] testHand = new Card[CARDS_IN_HAND];

        /// <summary>
        /// Listed from highest to lowest; NONE means none of the other patterns matched.
        /// </summary>
        public enum CardCombinations
        {
            ROYAL_FLUSH,
            STRAIGHT_FLUSH,
            FOUR_OF_A_KIND,
            FULL_HOUSE,
            FLUSH,
            STRAIGHT,
            THREE_OF_A_KIND,
            TWO_PAIR,
            JACKS_OR_BETTER,
            NONE
        }

        public HandEvaluator()
        {

        }

        /// <summary>
        /// Builds ten of clubs, jack of diamonds, then queen, king and ace of clubs. Traced: the
        /// sorted values 1,10,11,12,13 are not consecutive, but all five royal ranks are present.
        /// Two suits rule out a flush and no rank repeats, so the result is STRAIGHT.
        /// </summary>
        CardCombinations TestHand()
        {
            var card = new Card();
            card.suit = Card.Suit.CLUBS;
            card.value = Card.Value.TEN;
            testHand[0] = card;

            card = new Card();
            card.suit = Card.Suit.DIAMONDS;
            card.value = Card.Value.JACK;
            testHand[1] = card;

            card = new Card();
            card.suit = Card.Suit.CLUBS;
            card.value = Card.Value.QUEEN;
            testHand[2] = card;

            card = new Card();
            card.suit = Card.Suit.CLUBS;
            card.value = Card.Value.KING;
            testHand[3] = card;

            card = new Card();
            card.suit = Card.Suit.CLUBS;
            card.value = Card.Value.ACE;
            testHand[4] = card;

            return EvaluateHand(testHand);
        }

        public void Reset()
        {
            hasRoyalStraight = false;
            hasStraight = false;
            hasFullHouse = false;
            hasFlush = false;
            hasFourOfAKind = false;
            hasThreeOfAKind = false;
            hasTwoPairs = false;
            hasPair = false;
            hasJackPair = false;
        }

        public bool HasRoyalStraight { get { return hasRoyalStraight; } }
        public bool HasStraight { get { return hasStraight; } }
        public bool HasFullHouse { get { return hasFullHouse; } }
        public bool HasFlush { get { return hasFlush; } }
        public bool HasFourOfAKind { get { return hasFourOfAKind; } }
        public bool HasThreeOfAKind { get { return hasThreeOfAKind; } }
        public bool HasTwoPairs { get { return hasTwoPairs; } }
        public bool HasPair { get { return hasPair; } }

        public virtual CardCombinations EvaluateHand(Card[] hand)
        {
            // Clearing first stops flags from an earlier hand leaking into this one.
            Reset();
            int pairCount = 0;
            var suitsInHand = new List<string>();
            // Maps each rank name to the suits seen with it; the list length is how many cards
            // share that rank.
            var handByValue = new Dictionary<string, List<string>>();
            // Sized for exactly five cards. A sixth card overflows this array, and with fewer
            // cards the unused slots stay 0 and sort to the front.
            int[] cardValues = new int[CARDS_IN_HAND];
            int index = 0;
            foreach (var card in hand)
            {
                var cardValue = card.value.ToString();
                var suit = card.suit.ToString();
                cardValues[index++] = (int)card.value;

                if (!handByValue.ContainsKey(cardValue))
                {
                    handByValue[cardValue] = new List<string>();
                }
                handByValue[cardValue].Add(suit);

                if (suitsInHand.IndexOf(suit) == -1)
                {
                    suitsInHand.Add(suit);
                }
            }
            Array.Sort(cardValues);

            // Sorted values must rise by exactly 1, as in 2,3,4,5,6. ACE counts as 1, so A-2-3-4-5
            // passes. 10-J-Q-K-A sorts to 1,10,11,12,13 and fails here, so the royal check below
            // catches it.
            if (cardValues[0] == cardValues[1] - 1
                && cardValues[1] == cardValues[2] - 1
                && cardValues[2] == cardValues[3] - 1
                && (cardValues[3] == cardValues[4] - 1))
            {
                hasStraight = true;
            }

            // Royal straight means TEN, JACK, QUEEN, KING and ACE are all present; with five
            // cards, each appears once.
            if (handByValue.ContainsKey(Card.Value.TEN.ToString()))
            {
                if (handByValue.ContainsKey(Card.Value.JACK.ToString()))
                {
                    if (handByValue.ContainsKey(Card.Value.QUEEN.ToString()))
                    {
                        if (handByValue.ContainsKey(Card.Value.KING.ToString()))
                        {
                            if (handByValue.ContainsKey(Card.Value.ACE.ToString()))
                            {
                                hasRoyalStraight = true;
                            }
                        }
                    }
                }
            }

            // One distinct suit across all cards means a flush.
            if (suitsInHand.Count == 1)
            {
                hasFlush = true;
            }

            foreach (var valueGroup in handByValue)
            {
                if (valueGroup.Value.Count == 2)
                {
                    // The key is the enum name, parsed back to its number. JACK, QUEEN and KING
                    // are 11 to 13, and ACE (1) is added separately, so only pairs of jacks or
                    // better qualify.
                    if ((int)Enum.Parse(typeof(Card.Value), valueGroup.Key, true) >= (int)Card.Value.JACK || valueGroup.Key == Card.Value.ACE.ToString())
                    {
                        hasJackPair = true;
                    }

                    hasPair = true;
                    // pairCount counts ranks held exactly twice, so three or four of a kind never
                    // adds to it.
                    pairCount++;
                }
                if (valueGroup.Value.Count == 3)
                {
                    hasThreeOfAKind = true;
                }
                if (valueGroup.Value.Count == 4)
                {
                    hasFourOfAKind = true;
                }
            }

            if (pairCount == 2)
            {
                hasTwoPairs = true;
            }

            // With five cards, a rank held three times plus a different rank held twice makes a
            // full house.
            if (hasPair && hasThreeOfAKind)
            {
                hasFullHouse = true;
            }

            // Checked from strongest to weakest, so a hand that sets several flags returns only
            // its best category. A royal straight that is not a flush falls through to STRAIGHT.
            if (hasRoyalStraight && hasFlush)
            {
                return CardCombinations.ROYAL_FLUSH;
            }
            else if (hasStraight && hasFlush)
            {
                return CardCombinations.STRAIGHT_FLUSH;
            }
            else if (hasFourOfAKind)
            {
                return CardCombinations.FOUR_OF_A_KIND;
            }
            else if (hasFullHouse)
            {
                return CardCombinations.FULL_HOUSE;
            }
            else if (hasFlush)
            {
                return CardCombinations.FLUSH;
            }
            else if (hasRoyalStraight)
            {
                return CardCombinations.STRAIGHT;
            }
            else if (hasStraight)
            {
                return CardCombinations.STRAIGHT;
            }
            else if (hasThreeOfAKind)
            {
                return CardCombinations.THREE_OF_A_KIND;
            }
            else if (hasTwoPairs)
            {
                return CardCombinations.TWO_PAIR;
            }
            else if (hasJackPair)
            {
                return CardCombinations.JACKS_OR_BETTER;
            }
            return CardCombinations.NONE;
        }

        /// <summary>
        /// Follows the same priority as EvaluateHand using the stored flags. After Reset, or for a
        /// hand with no pattern, it returns an empty string.
        /// </summary>
        public string GetHandDescription()
        {
            if (hasRoyalStraight && hasFlush)
            {
                return "ROYAL FLUSH";
            }
            else if (hasStraight && hasFlush)
            {
                return "STRAIGHT FLUSH";
            }
            else if (hasFourOfAKind)
            {
                return "FOUR OF A KIND";
            }
            else if (hasFullHouse)
            {
                return "FULL HOUSE";
            }
            else if (hasFlush)
            {
                return "FLUSH";
            }
            else if (hasStraight || hasRoyalStraight)
            {
                return "STRAIGHT";
            }
            else if (hasThreeOfAKind)
            {
                return "THREE OF A KIND";
            }
            else if (hasTwoPairs)
            {
                return "TWO PAIRS";
            }
            else if (hasJackPair)
            {
                return "JACKS OR BETTER";
            }
            return string.Empty;
        }
    }
}
