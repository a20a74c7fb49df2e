namespace Game.Scripts.Poker
{
    /// <summary>
    /// The hand in play. The deal and the draw take from the same deck.
    /// </summary>
    class PokerGame
    {
        const int CARDS_IN_HAND = 5;

        static PokerGame instance;
        CardDeck deck = new CardDeck();
        HandEvaluator evaluator = new HandEvaluator();
        Card[] playerHand = new Card[CARDS_IN_HAND];

        public static PokerGame Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PokerGame();
                }
                return instance;
            }
        }

        public HandEvaluator Evaluator { get { return evaluator; } }

        public Card[] PlayerHand { get { return playerHand; } }

        /// <summary>
        /// A new shuffled deck, and five cards from it into PlayerHand.
        /// </summary>
        public void Deal()
        {
            deck.Initialize();
            deck.Shuffle();
            for (int i = 0; i < CARDS_IN_HAND; i++)
            {
                playerHand[i] = deck.GetNextCard();
            }
        }

        /// <summary>
        /// Replaces the card at that index of PlayerHand with the deck's next card.
        /// </summary>
        public void GetNextCard(int index)
        {
            playerHand[index] = deck.GetNextCard();
        }
    }
}
