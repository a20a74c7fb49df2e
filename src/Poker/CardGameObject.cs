/*
 * Wraps one card GameObject from the scene. At construction it looks up named child objects for
 * the value text, suit icons and hold label, then updates them for a dealt Card. ShowCardValue
 * writes the rank text and shows the matching suit icons, while Flip, Reset and CardClicked send
 * Animator triggers and play sounds through AudioManager. The showHold flag is the hold state that
 * other code reads through ShowHold; the Animator only shows it. InitializeCardClickAction is a
 * separate step that wires the child button to a caller's action.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Scripts.Audio;

namespace Game.Scripts.Poker
{
    class CardGameObject
    {
        /// <summary>
        /// Child objects are looked up once in InitializeCardObject and reused on every later call.
        /// </summary>
        GameObject cardButtonObject = null;
        GameObject holdStatus = null;
        GameObject cardTextObject = null;
        GameObject cardBack = null;
        Text cardText = null;
        GameObject cardObject = null;
        GameObject smallSuits = null;
        GameObject largeSuits = null;
        GameObject smallClubs = null;
        GameObject smallSpades = null;
        GameObject smallDiamonds = null;
        GameObject smallHearts = null;
        GameObject largeClubs = null;
        GameObject largeSpades = null;
        GameObject largeDiamonds = null;
        GameObject largeHearts = null;

        /// <summary>
        /// Names of the child objects the lookups search for; they must match the names in the card
        /// object's hierarchy exactly.
        /// </summary>
        const string CARD_TEXT = "Card Text";
        const string CARD_BACK = "Card Back";
        const string SMALL_SUITS_CONTAINER = "Suits Small";
        const string LARGE_SUITS_CONTAINER = "Suits Large";
        const string SMALL_SUITS_CLUBS = "ClubsSml";
        const string SMALL_SUITS_SPADES = "SpadesSml";
        const string SMALL_SUITS_DIAMONDS = "DiamondsSml";
        const string SMALL_SUITS_HEARTS = "HeartsSml";
        const string LARGE_SUITS_CLUBS = "ClubsLrg";
        const string LARGE_SUITS_SPADES = "SpadesLrg";
        const string LARGE_SUITS_DIAMONDS = "DiamondsLrg";
        const string LARGE_SUITS_HEARTS = "HeartsLrg";
        const string HOLD_STATUS = "Hold";
        const string CARD_BUTTON = "Button";

        Button cardButton = null;
        Animator animator = null;
        /// <summary>
        /// True while the card is marked held. Only CardClicked toggles it, and Reset clears it.
        /// </summary>
        bool showHold = false;

        public CardGameObject(GameObject card)
        {
            cardObject = card;
            InitializeCardObject();
        }

        public bool ShowHold { get { return showHold; } }

        /// <summary>
        /// The rank text and the suit icons are replaced together from the given Card. Nothing here
        /// touches cardBack or the Animator.
        /// </summary>
        public void ShowCardValue(Card card)
        {
            cardText.text = GetCardValueText(card.value);
            SetCardSuits(card.suit);
        }

        /// <summary>
        /// Small and large suit icons are searched under their own containers, so the containers
        /// must be found first. The hold label is switched off so a new card starts unmarked.
        /// </summary>
        void InitializeCardObject()
        {
            cardBack = UnityUtils.FindChildByName(cardObject, CARD_BACK);
            smallSuits = UnityUtils.FindChildByName(cardObject, SMALL_SUITS_CONTAINER);
            largeSuits = UnityUtils.FindChildByName(cardObject, LARGE_SUITS_CONTAINER);
            smallClubs = UnityUtils.FindChildByName(smallSuits, SMALL_SUITS_CLUBS);
            smallSpades = UnityUtils.FindChildByName(smallSuits, SMALL_SUITS_SPADES);
            smallDiamonds = UnityUtils.FindChildByName(smallSuits, SMALL_SUITS_DIAMONDS);
            smallHearts = UnityUtils.FindChildByName(smallSuits, SMALL_SUITS_HEARTS);
            largeClubs = UnityUtils.FindChildByName(largeSuits, LARGE_SUITS_CLUBS);
            largeSpades = UnityUtils.FindChildByName(largeSuits, LARGE_SUITS_SPADES);
            largeDiamonds = UnityUtils.FindChildByName(largeSuits, LARGE_SUITS_DIAMONDS);
            largeHearts = UnityUtils.FindChildByName(largeSuits, LARGE_SUITS_HEARTS);

            cardTextObject = UnityUtils.FindChildByName(cardObject, CARD_TEXT);
            // Assumes the text child carries a UI Text component; ShowCardValue writes to
            // cardText.
            cardText = cardTextObject.GetComponent<Text>();

            holdStatus = UnityUtils.FindChildByName(cardObject, HOLD_STATUS);
            holdStatus.SetActive(false);

            // May be null. Every trigger call below checks for that, so a card without an Animator
            // still tracks hold state and plays sounds.
            animator = cardObject.GetComponent<Animator>();
        }

        /// <summary>
        /// Kept apart from the constructor so the owner can pass a callback. Each call adds another
        /// listener, so calling it twice runs the action twice per click.
        /// </summary>
        public void InitializeCardClickAction(UnityAction action)
        {
            cardButtonObject = UnityUtils.FindChildByName(cardObject, CARD_BUTTON);
            cardButton = cardButtonObject.GetComponent<Button>();
            cardButton.onClick.AddListener(action);
        }

        public void Reset()
        {
            // The flag is cleared whether or not an Animator exists, so ShowHold reads false
            // straight away.
            showHold = false;
            if (animator != null)
            {
                animator.SetTrigger("Reset");
            }
        }

        public void Flip()
        {
            if (animator != null)
            {
                animator.SetTrigger("DoCardFlip");
            }
            // The flip sound plays whether or not an Animator is present.
            AudioManager.Instance.PlaySound("CARD_FLIP");
        }

        public void CardClicked()
        {
            // A held card becomes unheld with the HideHold trigger; otherwise it becomes held with
            // ShowHold. The flag changes even without an Animator, and the hold sound plays in
            // both branches.
            if (showHold)
            {
                if (animator != null)
                {
                    animator.SetTrigger("HideHold");
                }

                showHold = false;
            }
            else
            {
                if (animator != null)
                {
                    animator.SetTrigger("ShowHold");
                }

                showHold = true;
            }
            AudioManager.Instance.PlaySound("HOLD_BUTTON");
        }

        void SetCardSuits(Card.Suit suit)
        {
            // Exactly one small and one large icon end up active, matching the suit. A value
            // outside the four cases leaves every icon as it was.
            switch (suit)
            {
                case Card.Suit.CLUBS:
                    smallClubs.SetActive(true);
                    smallSpades.SetActive(false);
                    smallDiamonds.SetActive(false);
                    smallHearts.SetActive(false);
                    largeClubs.SetActive(true);
                    largeSpades.SetActive(false);
                    largeDiamonds.SetActive(false);
                    largeHearts.SetActive(false);
                    break;
                case Card.Suit.SPADES:
                    smallClubs.SetActive(false);
                    smallSpades.SetActive(true);
                    smallDiamonds.SetActive(false);
                    smallHearts.SetActive(false);
                    largeClubs.SetActive(false);
                    largeSpades.SetActive(true);
                    largeDiamonds.SetActive(false);
                    largeHearts.SetActive(false);
                    break;
                case Card.Suit.DIAMONDS:
                    smallClubs.SetActive(false);
                    smallSpades.SetActive(false);
                    smallDiamonds.SetActive(true);
                    smallHearts.SetActive(false);
                    largeClubs.SetActive(false);
                    largeSpades.SetActive(false);
                    largeDiamonds.SetActive(true);
                    largeHearts.SetActive(false);
                    break;
                case Card.Suit.HEARTS:
                    smallClubs.SetActive(false);
                    smallSpades.SetActive(false);
                    smallDiamonds.SetActive(false);
                    smallHearts.SetActive(true);
                    largeClubs.SetActive(false);
                    largeSpades.SetActive(false);
                    largeDiamonds.SetActive(false);
                    largeHearts.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Maps ranks to short labels, for example ACE to "A", TEN to "10" and QUEEN to "Q". A
        /// value outside ACE..KING matches no case and yields an empty string.
        /// </summary>
        string GetCardValueText(Card.Value value)
        {
            string cardValue = string.Empty;
            switch (value)
            {
                case Card.Value.ACE:
                    cardValue = "A";
                    break;
                case Card.Value.TWO:
                    cardValue = "2";
                    break;
                case Card.Value.THREE:
                    cardValue = "3";
                    break;
                case Card.Value.FOUR:
                    cardValue = "4";
                    break;
                case Card.Value.FIVE:
                    cardValue = "5";
                    break;
                case Card.Value.SIX:
                    cardValue = "6";
                    break;
                case Card.Value.SEVEN:
                    cardValue = "7";
                    break;
                case Card.Value.EIGHT:
                    cardValue = "8";
                    break;
                case Card.Value.NINE:
                    cardValue = "9";
                    break;
                case Card.Value.TEN:
                    cardValue = "10";
                    break;
                case Card.Value.JACK:
                    cardValue = "J";
                    break;
                case Card.Value.QUEEN:
                    cardValue = "Q";
                    break;
                case Card.Value.KING:
                    cardValue = "K";
                    break;
            }
            return cardValue;
        }
    }
}
