/*
 * Holds one playing card as a public suit and value, both nested enums.
 */
using UnityEngine;
using Game.Scripts.Audio;

namespace Game.Scripts.Poker
{
    class Card
    {
        public Suit suit;
        public Value value;

        public enum Suit
        {
            HEARTS,
            DIAMONDS,
            CLUBS,
            SPADES,
        }

        public enum Value
        {
            /// <summary>
            /// ACE is 1 and KING 13; deck loops and straight checks use these integers.
            /// </summary>
            ACE = 1,
            TWO,
            THREE,
            FOUR,
            FIVE,
            SIX,
            SEVEN,
            EIGHT,
            NINE,
            TEN,
            JACK,
            QUEEN,
            KING,
        }
    }
}
