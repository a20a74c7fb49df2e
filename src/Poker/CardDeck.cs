/*
 * Builds a 52-card deck, shuffles it in place and deals cards in order from a moving index.
 * Initialize must run before Shuffle or GetNextCard, because the constructor leaves the list
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Poker
{
    class CardDeck
    {
        List<Card> cards = null;
        int cardIndex = 0;

        public CardDeck()
        {
            cards = new List<Card>();
        }

        public void Initialize()
        {
            cards.Clear();
            // Suits 0 to 3 times values 1 to 13 give 52 cards, hearts ACE to KING first and spades
            // last.
            for (int suit = (int) Card.Suit.HEARTS; suit <= (int)Card.Suit.SPADES; suit++)
            {
                for (int value = (int) Card.Value.ACE; value <= (int) Card.Value.KING; value++)
                {
                    var card = new Card();
                    card.suit = (Card.Suit) suit;
                    card.value = (Card.Value) value;
                    cards.Add(card);
                }
            }
        }

        public void Shuffle(int shuffleCount = 3)
        {
            cardIndex = 0;
            for (int shuffle = 0; shuffle < shuffleCount; shuffle++)
            {
                var rand = new System.Random();
                // Each step swaps a random card from slots 0..index-1 into slot index-1. For
                // example, index 52 picks from 0..51.
                for (int index = cards.Count; index > 0; index--)
                {
                    int randomIndex = rand.Next(index);

                    var card = cards[randomIndex];
                    cards[randomIndex] = cards[index - 1];
                    cards[index - 1] = card;
                }
            }
        }

        public Card GetNextCard()
        {
            // Each call advances cardIndex, which only Shuffle rewinds. A 53rd call with no
            // Shuffle in between throws from the list indexer.
            return cards[cardIndex++];
        }
    }
}
