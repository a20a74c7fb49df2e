using Game.Scripts.MonoBehavior;
using Game.Scripts.Audio;
using Game.Scripts.Poker;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Scripts.Monetization;
using Game.Scripts.XML;
using Game.Scripts.Helpers;
using Game.Scripts.UI.Widgets;

namespace Game.Scripts.UI.Screens
{
    /// <summary>
    /// Main game screen with the Jacks or Better poker game
    /// </summary>
    public class GameScreen : BaseScreen
    {
        //Main UI container game object path
        public const string PREFAB_PATH = "Data/UI/Prefabs/GameScreen/ui_game_screen";

        //Child UI game objects paths
        public const string PLAYER_CARD_CONTAINER = "Player Cards";
        public const string TOP_WINDOW = "TopWindow";
        public const string COLUMN_HIGHLIGHTS_CONTAINER = "Column Highlights";
        public const string UI_ROW_HIGHLIGHT = "RowHighlight";
        public const string UI_WIN_TABLE = "Win Table";
        public const string UI_HANDS_CONTAINER = "Hands";
        private const string UI_COLUMN_HIGHLIGHT_1 = "Column Highlight - 1";
        private const string UI_COLUMN_HIGHLIGHT_2 = "Column Highlight - 2";
        private const string UI_COLUMN_HIGHLIGHT_3 = "Column Highlight - 3";
        private const string UI_COLUMN_HIGHLIGHT_4 = "Column Highlight - 4";
        private const string UI_COLUMN_HIGHLIGHT_5 = "Column Highlight - 5";
        private const string UI_BUTTONS = "UI Buttons";
        private const string UI_MENU_BUTTON = "Menu";
        private const string UI_YELLOW_BUTTON = "Yellow Button";
        private const string UI_CARD_1 = "Card 1";
        private const string UI_CARD_2 = "Card 2";
        private const string UI_CARD_3 = "Card 3";
        private const string UI_CARD_4 = "Card 4";
        private const string UI_CARD_5 = "Card 5";
        private const string UI_DEAL_BUTTON = "Deal";
        private const string UI_OPTIONS_BUTTON = "Options";
        private const string UI_BET_ONE_BUTTON = "Bet 1";
        private const string UI_BET_MAX_BUTTON = "Bet Max";
        private const string UI_BONUS_BUTTON = "Bonus";
        private const string UI_ADD_BUTTON = "Add";
        private const string UI_HAND_TEXT = "Hand Text";
        private const string UI_PLAYER_BET_TEXT = "Player Bet";
        private const string UI_PLAYER_CREDITS_TEXT = "Player Credits";
        private const string UI_WIN_TEXT = "Win Text";
        private const string UI_BONUS_TEXT = "Bonus Button Text";
        private const string UI_SOUND_BUTTON = "Sound Icon";

        //Game screen states - for game flow control
        public enum ScreenState
        {
            WAIT_FOR_BET,                   //Wait for the player to bet before dealing the initial hands
            BETTING,                        //Player is betting - the states size can be altered
            DEAL,                           //Take money, create deck, shuffle deck
            CALCULATE_INITIAL_HAND,         //This is the initial calculation of the player hand
            WAIT_FOR_HOLDS,                 //Wait for player to select cards to hold and make the second draw
            DRAW,                           //Draw all non held cards
            CALCULATE_HAND,                 //Calculate the result, if any, to the player hand
            RESULTS                         //Output results and credit player accordingly
        };

        //Deal button state as it also serves as a DRAW button after the deal
        private enum DealButtonState
        {
            DEAL,                           //Show deal button text with the deal state active
            DRAW                            //Show draw button text with the draw state active
        };

        //Transition variable to ensure single buttom clicking
        private bool transitioning;

        //Bool to determine if cards have been displayed in the flipped state
        private bool cardInteractionEnabled;

        //Bool to determine if cards are in play, ie cannot hit a Max Bet or Single Bet button during this time.
        private bool cardsInPlay;

        //Bool to determine if it's okay to deal, in case player clicks deal multiple times
        private bool isDealingCards;

        //Bool to determine if collecting bonus to prevent accidental playing of hands while adding
        private bool collectingBonus;

        //Array of card gameObjects - displayed in the player card container
        private CardGameObject[] cardGameObjects;

        //Array representing UI card objects
        private GameObject[] cardsObjects;

        //Player's card container object
        private GameObject playerCardContainer;

        //Column Highlight objects representing what the player will bet
        private GameObject columnHighlight1;
        private GameObject columnHighlight2;
        private GameObject columnHighlight3;
        private GameObject columnHighlight4;
        private GameObject columnHighlight5;

        //Row Highlight object representing the win row
        private GameObject rowHighlight;

        //Text object that blinks at the end
        GameObject betMaxText;

        //UI game buttons
        private GenericButton menuButton;
        private GenericButton optionsButton;
        private GenericButton bet1Button;
        private GenericButton betMaxButton;
        private GenericButton dealButton;
        private GenericButton addCreditsButton;

        //UI game text
        Text dealButtonText;
        Text handText;
        Text playerBetText;
        Text playerCreditsText;
        Text winText;
        Text bonusText;

        //UI Sound Effect Icon - toggle for muting
        ToggleButton soundIcon;
        
        //Deal button state
        private DealButtonState dealButtonState = DealButtonState.DEAL;

        //Internal time to cycle through each card flip
        float CARD_FLIP_DELAY_TIME = 0.2f;

        //Internal time to cycle through awarding player winnings
        float WINNINGS_ADD_CREDIT_DELAY_TIME = 0.075f;

        //Player's bet
        private const int MAX_BET = 5;
        private int playerBet = 1;

        //Immediate player credits availble
        int playerCredits;

        //Credits won but not yet counted up into playerCredits
        int uncountedCredits;

        public GameScreen() : base(PREFAB_PATH) { }

        public override string ScreenName { get { return "GameScreen"; } }

        public override string Layer { get { return "Game"; } }

        public override void OnLoaded()
        {
            base.OnLoaded();

            // The starting credits come from PlayerData. Saves go through PlayerPrefHelper under
            // "playerCredits".
            playerCredits = PlayerData.Instance.Credits;

            InitializeButtons();
            InitializeTimedBonus();
            InitializePlayerCards();
            ResetCards();
            ResetDealButton();

            betMaxText = UnityUtils.FindChildByName(root, "BetMaxText");
            if (betMaxText != null)
            {
                // The prompt is shown between hands. It is hidden on DEAL and shown again on
                // RESULTS.
                ShowBetMaxText(true);
            }

            ScreenManager.Instance.FadeOut(null);

            GameObject soundObj = UnityUtils.FindChildByName(root, UI_SOUND_BUTTON);
            if (soundObj != null)
            {
                var playerPrefs = PlayerPrefHelper.Instance;
                soundIcon = new ToggleButton(soundObj);
                soundIcon.Toggle(playerPrefs.GetSoundFXPreference());
                soundIcon.Intialize(OnSoundIconPressed, "HOLD_BUTTON");
            }
        }

        public override void Close(object modalResult)
        {
            // Credits are saved before closing, including any still being counted up.
            SavePlayerCredits();
            base.Close(modalResult);

            // The bonus text handler is removed here. InitializeTimedBonus is what subscribes it.
            Core.Instance.FrameUpdate -= UpdateTimedBonusText;

            TitleScreen screen = new TitleScreen();
            ScreenManager.Instance.AddScreen(screen);
        }

        void UpdateTimedBonusText(float dt)
        {
            bonusText.text = TimedBonusManager.Instance.GetFormattedTime();
        }

        void InitializeTimedBonus()
        {
            Core.Instance.FrameUpdate += UpdateTimedBonusText;
        }

        private void InitializeButtons()
        {
            GameObject uiElement = UnityUtils.FindChildByName(root, UI_BUTTONS);
            if (uiElement != null)
            {
                //MENU BUTTON
                GameObject menuElement = GetElement(UI_MENU_BUTTON);
                if (menuElement != null)
                {
                    menuButton = new GenericButton(menuElement);
                    menuButton.Intialize(OnMenuPressed, "HOLD_BUTTON");

                    //Set button image
                    GameObject buttonImage = UnityUtils.FindChildByName(menuElement, UI_YELLOW_BUTTON);
                    if (buttonImage != null)
                    {
                        RawImage image = buttonImage.GetComponent<RawImage>();
                        if (image != null)
                        {
                            menuButton.SetButtonImage(image);
                        }
                    }
                }

                //BET 1 BUTTON
                GameObject bet1Element = UnityUtils.FindChildByName(uiElement, UI_BET_ONE_BUTTON);
                if (bet1Element != null)
                {
                    bet1Button = new GenericButton(bet1Element);
                    bet1Button.Intialize(OnBet1Pressed, "POKER_CHIP_1");

                    //Set button image
                    GameObject buttonImage = UnityUtils.FindChildByName(bet1Element, UI_YELLOW_BUTTON);
                    if (buttonImage != null)
                    {
                        RawImage image = buttonImage.GetComponent<RawImage>();
                        if (image != null)
                        {
                            bet1Button.SetButtonImage(image);
                        }
                    }
                }

                //BET MAX BUTTON
                GameObject betMaxElement = UnityUtils.FindChildByName(uiElement, UI_BET_MAX_BUTTON);
                if (betMaxElement != null)
                {
                    betMaxButton = new GenericButton(betMaxElement);
                    betMaxButton.Intialize(OnBetMaxPressed, "POKER_CHIP_9");

                    //Set button image
                    GameObject buttonImage = UnityUtils.FindChildByName(betMaxElement, UI_YELLOW_BUTTON);
                    if (buttonImage != null)
                    {
                        RawImage image = buttonImage.GetComponent<RawImage>();
                        if (image != null)
                        {
                            betMaxButton.SetButtonImage(image);
                        }
                    }
                }
                
                //DEAL (and DRAW) BUTTON
                GameObject dealElement = UnityUtils.FindChildByName(uiElement, UI_DEAL_BUTTON);
                if (dealElement != null)
                {
                    dealButton = new GenericButton(dealElement);
                    dealButton.Intialize(OnDealPressed, "HOLD_BUTTON");
                }
                // This has no null guard. A missing Deal element or Text child throws here.
                GameObject dealText = UnityUtils.FindChildByName(dealElement, "Text");
                dealButtonText = dealText.GetComponent<Text>();
                dealButtonText.text = "DEAL";

                //BONUS BUTTON
                GameObject bonusElement = UnityUtils.FindChildByName(uiElement, UI_BONUS_BUTTON);
                if (bonusElement != null)
                {
                    new GenericButton(bonusElement).Intialize(OnBonusPressed, "HOLD_BUTTON");
                }

                //OPTIONS BUTTON
                GameObject optionsElement = UnityUtils.FindChildByName(uiElement, UI_OPTIONS_BUTTON);
                if (optionsElement != null)
                {
                    optionsButton = new GenericButton(optionsElement);
                    optionsButton.Intialize(OnOptionsPressed, "HOLD_BUTTON");

                    //Set button image
                    GameObject buttonImage = UnityUtils.FindChildByName(optionsElement, UI_YELLOW_BUTTON);
                    if (buttonImage != null)
                    {
                        RawImage image = buttonImage.GetComponent<RawImage>();
                        if (image != null)
                        {
                            optionsButton.SetButtonImage(image);
                        }
                    }
                }

                //ADD CREDITS BUTTON
                GameObject addElement = GetElement(UI_ADD_BUTTON);
                if (addElement != null)
                {
                    addCreditsButton = new GenericButton(addElement);
                    addCreditsButton.Intialize(OnAddPressed, "HOLD_BUTTON");

                    //Set button image
                    GameObject buttonImage = UnityUtils.FindChildByName(addElement, UI_YELLOW_BUTTON);
                    if (buttonImage != null)
                    {
                        RawImage image = buttonImage.GetComponent<RawImage>();
                        if (image != null)
                        {
                            addCreditsButton.SetButtonImage(image);
                        }
                    }
                }
            }

            //HAND TEXT THAT DISPLAYS THE CALCULATED HAND
            GameObject handTextObj = UnityUtils.FindChildByName(root, UI_HAND_TEXT);
            handText = handTextObj.GetComponent<Text>();
            handText.text = string.Empty;

            //DISPLAYS PLAYER'S CURRENT BET
            GameObject playerBetTextObj = UnityUtils.FindChildByName(root, UI_PLAYER_BET_TEXT);
            playerBetText = playerBetTextObj.GetComponent<Text>();
            UpdatePlayerBet();

            //DISPLAYS PLAYER'S CURRENT CREDITS
            GameObject playerCreditsTextObj = UnityUtils.FindChildByName(root, UI_PLAYER_CREDITS_TEXT);
            playerCreditsText = playerCreditsTextObj.GetComponent<Text>();
            UpdatePlayerCreditsText();

            //DISPLAYS ANY AMOUNTS WON FROM THE LAST DEAL
            GameObject winTextObj = UnityUtils.FindChildByName(root, UI_WIN_TEXT);
            winText = winTextObj.GetComponent<Text>();
            winText.text = string.Empty;

            bonusText = GetElement(UI_BONUS_TEXT).GetComponent<Text>();

            //Setting up the top view setup for hand's and wins table
            GameObject topWindow = UnityUtils.FindChildByName(root, TOP_WINDOW);

            GameObject columnHighlightContainer = UnityUtils.FindChildByName(topWindow, COLUMN_HIGHLIGHTS_CONTAINER);
            if (columnHighlightContainer != null)
            {
                columnHighlight1 = UnityUtils.FindChildByName(columnHighlightContainer, UI_COLUMN_HIGHLIGHT_1);
                columnHighlight2 = UnityUtils.FindChildByName(columnHighlightContainer, UI_COLUMN_HIGHLIGHT_2);
                columnHighlight3 = UnityUtils.FindChildByName(columnHighlightContainer, UI_COLUMN_HIGHLIGHT_3);
                columnHighlight4 = UnityUtils.FindChildByName(columnHighlightContainer, UI_COLUMN_HIGHLIGHT_4);
                columnHighlight5 = UnityUtils.FindChildByName(columnHighlightContainer, UI_COLUMN_HIGHLIGHT_5);
            }

            GameObject winTable = UnityUtils.FindChildByName(topWindow, UI_WIN_TABLE);

            GameObject hands = UnityUtils.FindChildByName(winTable, UI_HANDS_CONTAINER);
            rowHighlight = UnityUtils.FindChildByName(hands, UI_ROW_HIGHLIGHT);

            // This starts the highlights at the current bet, which is 1 on load.
            rowHighlight.SetActive(false);
            DoUpdate(ScreenState.WAIT_FOR_BET);
        }

        /// <summary>
        /// Updates player credits after winning new hand
        /// </summary>
        /// <param name="winAmount"></param>
        /// <param name="action"></param>
        private void UpdatePlayerCredits(int winAmount, System.Action action = null)
        {
            if (winAmount > 0)
            {
                Core core = Core.Instance;
                if (core != null)
                {
                    float waitTime = WINNINGS_ADD_CREDIT_DELAY_TIME;
                    var initialCredits = playerCredits;
                    uncountedCredits += winAmount;
                    // Each credit gets its own delayed coroutine, and the delays are staggered.
                    // Example: a win of 4 is added at 0.075, 0.15, 0.225 and 0.3 seconds. The loop
                    // bound comes from the saved starting value, because playerCredits changes as
                    // the callbacks run.
                    for (int i = initialCredits; i < (initialCredits + winAmount); i++)
                    {
                        core.GameStartCoroutine(core.Wait(waitTime, () =>
                        {
                            //Show player new credit count
                            playerCredits++;
                            uncountedCredits--;
                            // The next call writes the same text again. UpdatePlayerCreditsText
                            // also returns early with a warning if the text object is null.
                            playerCreditsText.text = "CREDITS: " + playerCredits.ToString();
                            UpdatePlayerCreditsText();

                            //Play sound
                            AudioManager.Instance.PlaySound("WINNINGS_COUNT");
                        }));
                        waitTime += WINNINGS_ADD_CREDIT_DELAY_TIME;
                    }
                }
            }

            //Used to release control to players
            action?.Invoke();
        }

        /// <summary>
        /// Sets all highlights to false and hides them from UI
        /// </summary>
        private void ResetColumnHighlights()
        {
            columnHighlight1.SetActive(false);
            columnHighlight2.SetActive(false);
            columnHighlight3.SetActive(false);
            columnHighlight4.SetActive(false);
            columnHighlight5.SetActive(false);
        }

        /// <summary>
        /// Updates the array highlight based on user bet.
        /// </summary>
        private void UpdateBetColumnHighlight()
        {
            // Only the column that matches the current bet is lit. A bet outside 1 to 5 hides all
            // of them.
            switch (playerBet)
            {
                case 1:
                    columnHighlight1.SetActive(true);
                    columnHighlight2.SetActive(false);
                    columnHighlight3.SetActive(false);
                    columnHighlight4.SetActive(false);
                    columnHighlight5.SetActive(false);
                    break;
                case 2:
                    columnHighlight1.SetActive(false);
                    columnHighlight2.SetActive(true);
                    columnHighlight3.SetActive(false);
                    columnHighlight4.SetActive(false);
                    columnHighlight5.SetActive(false);
                    break;
                case 3:
                    columnHighlight1.SetActive(false);
                    columnHighlight2.SetActive(false);
                    columnHighlight3.SetActive(true);
                    columnHighlight4.SetActive(false);
                    columnHighlight5.SetActive(false);
                    break;
                case 4:
                    columnHighlight1.SetActive(false);
                    columnHighlight2.SetActive(false);
                    columnHighlight3.SetActive(false);
                    columnHighlight4.SetActive(true);
                    columnHighlight5.SetActive(false);
                    break;
                case 5:
                    columnHighlight1.SetActive(false);
                    columnHighlight2.SetActive(false);
                    columnHighlight3.SetActive(false);
                    columnHighlight4.SetActive(false);
                    columnHighlight5.SetActive(true);
                    break;
                default:
                    ResetColumnHighlights();
                    break;
            }
        }

        /// <summary>
        /// Sets the Row Highlight to the appropriate position on the table.
        /// </summary>
        /// <param name="hand"></param>
        private void UpdateTableRowHighlight(HandEvaluator.CardCombinations hand)
        {
            // These are local Y offsets for the row in the win table. Any combination not listed
            // keeps 160, the royal flush row.
            int yPosition = 160;
            bool doShow = true;
            switch (hand)
            {
                case HandEvaluator.CardCombinations.ROYAL_FLUSH:
                    yPosition = 160;
                    break;
                case HandEvaluator.CardCombinations.STRAIGHT_FLUSH:
                    yPosition = 80;
                    break;
                case HandEvaluator.CardCombinations.FOUR_OF_A_KIND:
                    yPosition = 52;
                    break;
                case HandEvaluator.CardCombinations.FULL_HOUSE:
                    yPosition = 23;
                    break;
                case HandEvaluator.CardCombinations.FLUSH:
                    yPosition = -4;
                    break;
                case HandEvaluator.CardCombinations.STRAIGHT:
                    yPosition = -30;
                    break;
                case HandEvaluator.CardCombinations.THREE_OF_A_KIND:
                    yPosition = -57;
                    break;
                case HandEvaluator.CardCombinations.TWO_PAIR:
                    yPosition = -90;
                    break;
                case HandEvaluator.CardCombinations.JACKS_OR_BETTER:
                    yPosition = -122;
                    break;
                case HandEvaluator.CardCombinations.NONE:
                    rowHighlight.SetActive(false);
                    doShow = false;
                    break;
            }
            if (doShow)
            {
                rowHighlight.SetActive(true);
                rowHighlight.transform.localPosition = new Vector3(rowHighlight.transform.localPosition.x, yPosition, rowHighlight.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Updates UI text that displays the player's bet
        /// </summary>
        private void UpdatePlayerBet()
        {
            playerBetText.text = "BET: " + playerBet.ToString();
        }

        /// <summary>
        /// Switched the deal/draw button text
        /// </summary>
        private void SwitchDealButtonText()
        {
            if (dealButtonText == null)
            {
                return;
            }
            switch (dealButtonState)
            {
                case DealButtonState.DEAL:
                    dealButtonText.text = "DRAW";
                    dealButtonState = DealButtonState.DRAW;
                    break;
                case DealButtonState.DRAW:
                    dealButtonText.text = "DEAL";
                    dealButtonState = DealButtonState.DEAL;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets the state and text of the deal button to a deal state
        /// </summary>
        private void ResetDealButton()
        {
            if (dealButtonText == null)
            {
                return;
            }
            dealButtonText.text = "DEAL";
            dealButtonState = DealButtonState.DEAL;
        }

        #region ░▒▓█ PLAYER CARDS SETUP ▓▒░

        /// <summary>
        /// Sets up player card buttons, generally enabled for now.
        /// </summary>
        private void InitializePlayerCards()
        {
            cardGameObjects = new CardGameObject[5];
            playerCardContainer = UnityUtils.FindChildByName(Root, PLAYER_CARD_CONTAINER);
            if (playerCardContainer != null)
            {
                cardsObjects = new GameObject[5];

                cardsObjects[0] = UnityUtils.FindChildByName(playerCardContainer, UI_CARD_1);
                cardsObjects[1] = UnityUtils.FindChildByName(playerCardContainer, UI_CARD_2);
                cardsObjects[2] = UnityUtils.FindChildByName(playerCardContainer, UI_CARD_3);
                cardsObjects[3] = UnityUtils.FindChildByName(playerCardContainer, UI_CARD_4);
                cardsObjects[4] = UnityUtils.FindChildByName(playerCardContainer, UI_CARD_5);

                cardGameObjects[0] = new CardGameObject(cardsObjects[0]);
                cardGameObjects[0].InitializeCardClickAction(() => { CardClicked(0); });

                cardGameObjects[1] = new CardGameObject(cardsObjects[1]);
                cardGameObjects[1].InitializeCardClickAction(() => { CardClicked(1); });

                cardGameObjects[2] = new CardGameObject(cardsObjects[2]);
                cardGameObjects[2].InitializeCardClickAction(() => { CardClicked(2); });

                cardGameObjects[3] = new CardGameObject(cardsObjects[3]);
                cardGameObjects[3].InitializeCardClickAction(() => { CardClicked(3); });

                cardGameObjects[4] = new CardGameObject(cardsObjects[4]);
                cardGameObjects[4].InitializeCardClickAction(() => { CardClicked(4); });
            }
        }

        /// <summary>
        /// Clears out hand and and win text, resets cards
        /// </summary>
        private void ResetCards()
        {
            handText.text = string.Empty;
            winText.text = string.Empty;

            cardGameObjects[0].Reset();
            cardGameObjects[1].Reset();
            cardGameObjects[2].Reset();
            cardGameObjects[3].Reset();
            cardGameObjects[4].Reset();
        }

        /// <summary>
        /// Helper deal cards section
        /// </summary>
        private void DealCards()
        {
            ResetCards();
            DisableUIButtons();
            // Both flags are set before the delayed deal. Bet, menu and bonus presses are rejected
            // right away.
            cardsInPlay = true;
            isDealingCards = true;
            Core core = Core.Instance;
            if (core != null)
            {
                // The short delay lets the reset card visuals apply before the new values are
                // shown.
                core.GameStartCoroutine(core.Wait(0.1f, ShowPlayerCards));
            }
        }

        /// <summary>
        /// Shows card objects on the UI with a value and enables player interaction upon last card being shown
        /// </summary>
        private void ShowPlayerCards()
        {
            PokerGame poker = PokerGame.Instance;
            if (poker != null)
            {
                // Deal must run before the card values are read from PlayerHand, indexes 0 through
                // 4.
                poker.Deal();

                cardGameObjects[0].ShowCardValue(poker.PlayerHand[0]);
                cardGameObjects[1].ShowCardValue(poker.PlayerHand[1]);
                cardGameObjects[2].ShowCardValue(poker.PlayerHand[2]);
                cardGameObjects[3].ShowCardValue(poker.PlayerHand[3]);
                cardGameObjects[4].ShowCardValue(poker.PlayerHand[4]);

                Core core = Core.Instance;
                core.GameStartCoroutine(core.Wait(0.25f, () =>
                {
                    // Holds are allowed from the moment the flip starts. They stay allowed until
                    // DrawNewCards turns them off.
                    cardInteractionEnabled = true;
                    FlipPlayerCards(() =>
                    {
                        //Begin the update process
                        DoUpdate(ScreenState.CALCULATE_INITIAL_HAND);
                    });
                }));
            }
        }

        /// <summary>
        /// Card click trigger action
        /// </summary>
        /// <param name="cardIndex"></param>
        private void CardClicked(int cardIndex)
        {
            if (!cardInteractionEnabled)
            {
                return;
            }
            // The card itself handles the click, and its ShowHold value later decides whether it
            // is kept on the draw.
            cardGameObjects[cardIndex].CardClicked();
        }
        #endregion

        #region ░▒▓█ BUTTON PRESSES ▓▒░

        /// <summary>
        /// Pressing bonus button action
        /// </summary>
        private void OnBonusPressed()
        {
            // A bonus can't be collected during a hand or while another collection is still
            // counting.
            if (isDealingCards || cardsInPlay || collectingBonus)
            {
                Debug.Log("OnBonusPressed - Cannot collect while hands is in play.");
                return;
            }
            if (!TimedBonusManager.Instance.ReadyToCollect)
            {
                Debug.Log("OnBonusPressed - Bonus not ready to collect.");
                return;
            }
            
            collectingBonus = true;
            // collectingBonus is cleared in the callback, which runs immediately. The 15 credits
            // are still being added after that, and they are not saved here.
            UpdatePlayerCredits(15, () =>
            {
                collectingBonus = false;
                TimedBonusManager.Instance.SetNextTimeBonus();
            });
            AudioManager.Instance.PlaySound("POKER_CHIP_1");
        }

        /// <summary>
        /// Opens the main menu screen
        /// </summary>
        private void OnMenuPressed()
        {
            // transitioning is never cleared on this screen. A second press can't start another
            // fade and close.
            if (transitioning || cardsInPlay || collectingBonus)
            { return; }

            transitioning = true;

            ScreenManager.Instance.FadeIn(() =>
            {
                Close(null);
            });
            AudioManager.Instance.PlaySound("POKER_CHIP_1");
        }

        /// <summary>
        /// Deal button pressed action
        /// </summary>
        private void OnDealPressed()
        {
            if (collectingBonus)
            {
                return;
            }
            // The same button deals and draws. dealButtonState is switched only after the flip
            // sequence in FlipPlayerCards completes.
            switch (dealButtonState)
            {
                case DealButtonState.DEAL:

                    // The button stays in the DEAL state until the first flip finishes. This stops
                    // a second deal from charging again during that window.
                    if (cardsInPlay)
                    {
                        return;
                    }

                    // Only the deal costs the bet, so only the deal needs the credits for it.
                    if (playerCredits < playerBet)
                    {
                        return;
                    }
                    
                    // The bet is taken and saved before the deal starts. If the screen closes
                    // mid-hand, the stake stays spent.
                    playerCredits -= playerBet;
                    SavePlayerCredits();
                    UpdatePlayerCreditsText();

                    DoUpdate(ScreenState.DEAL);
                    break;
                case DealButtonState.DRAW:

                    // isDealingCards stays set until CALCULATE_INITIAL_HAND clears it. This keeps
                    // a draw from starting before the dealt cards are flipped and evaluated.
                    if (isDealingCards)
                    {
                        return;
                    }

                    DoUpdate(ScreenState.DRAW);
                    break;
            }
            AudioManager.Instance.PlaySound("POKER_CHIP_1");
        }

        /// <summary>
        /// Sound Icon on UI action
        /// </summary>
        private void OnSoundIconPressed()
        {
            // The toggle state is flipped, then stored as 1 or 0. Toggled true means sound on, so
            // mute is its inverse.
            soundIcon.Toggled = !soundIcon.Toggled;
            var playerPrefs = PlayerPrefHelper.Instance;
            playerPrefs?.SetSoundFXPreference(soundIcon.Toggled ? 1 : 0);

            AudioManager.Instance?.SetMuted(!soundIcon.Toggled);
            AudioManager.Instance.PlaySound("HOLD_BUTTON");
        }

        /// <summary>
        /// Save player credits to key string "playerCredits"
        /// </summary>
        public void SavePlayerCredits(int addValue = 0)
        {
            var playerPrefs = PlayerPrefHelper.Instance;
            if (playerPrefs == null)
            {
                Debug.LogError("GameScreen::SavePlayerCredits - Unable to get PlayerPrefHelper instance.  NULL returned.");
                return;
            }

            // A positive addValue is saved on top of the current credits without changing
            // playerCredits. Zero or a negative value saves the current count with the credits
            // still to be counted up.
            if (addValue > 0)
            {
                playerPrefs.SetInt("playerCredits", playerCredits + addValue);
            }
            else
            {
                playerPrefs.SetInt("playerCredits", playerCredits + uncountedCredits);
            }
        }
        
        /// <summary>
        /// Increment Bet by one
        /// </summary>
        private void OnBet1Pressed()
        {
            if (cardsInPlay || collectingBonus)
            {
                return;
            }
            playerBet++;
            // Bet 1 wraps around. Pressing at 5 goes back to 1, so the range stays 1 to MAX_BET.
            if (playerBet > MAX_BET)
            {
                playerBet = 1;
            }
            IncrementSingleBet();
            AudioManager.Instance.PlaySound("POKER_CHIP_1");
        }

        /// <summary>
        /// Max out the Bet value to 5 and play max poker chip noise
        /// </summary>
        private void OnBetMaxPressed()
        {
            if (cardsInPlay || collectingBonus)
            {
                return;
            }
            playerBet = MAX_BET;
            IncrementMaxBet();
            AudioManager.Instance.PlaySound("POKER_CHIP_9");
        }

        /// <summary>
        /// Perform Single Bet update
        /// </summary>
        private void IncrementSingleBet()
        {
            DoUpdate(ScreenState.BETTING);
        }

        /// <summary>
        /// Perform full or maximum bet update
        /// </summary>
        private void IncrementMaxBet()
        {
            DoUpdate(ScreenState.BETTING);
        }
        
        /// <summary>
        /// Open the options screen
        /// </summary>
        private void OnOptionsPressed()
        {
            OptionsScreen options = new OptionsScreen();
            ScreenManager.Instance.AddScreen(options);
            AudioManager.Instance.PlaySound("POKER_CHIP_1");
        }

        /// <summary>
        /// Opens the Get More Screen
        /// </summary>
        private void OnAddPressed()
        {
            GetMoreScreen getMore = new GetMoreScreen();
            ScreenManager.Instance.AddScreen(getMore);
            AudioManager.Instance.PlaySound("POKER_CHIP_1");
        }

        #endregion

        /// <summary>
        /// Helper to delay flipping face down cards passing in a closure
        /// </summary>
        /// <param name="action"></param>
        private void FlipPlayerCards(System.Action action)
        {
            Core core = Core.Instance;
            if (core != null)
            {
                float waitTime = CARD_FLIP_DELAY_TIME;
                // Held cards stay face up and are skipped. Only the cards that are actually
                // flipped advance the delay, so the flips play back-to-back.
                if (!cardGameObjects[0].ShowHold)
                {
                    core.GameStartCoroutine(core.Wait(waitTime, () =>
                    {
                        cardGameObjects[0].Flip();
                    }));
                    waitTime += CARD_FLIP_DELAY_TIME;
                }
                if (!cardGameObjects[1].ShowHold)
                {
                    core.GameStartCoroutine(core.Wait(waitTime, () =>
                    {
                        cardGameObjects[1].Flip();
                    }));
                    waitTime += CARD_FLIP_DELAY_TIME;
                }
                if (!cardGameObjects[2].ShowHold)
                {
                    core.GameStartCoroutine(core.Wait(waitTime, () =>
                    {
                        cardGameObjects[2].Flip();
                    }));
                    waitTime += CARD_FLIP_DELAY_TIME;
                }
                if (!cardGameObjects[3].ShowHold)
                {
                    core.GameStartCoroutine(core.Wait(waitTime, () =>
                    {
                        cardGameObjects[3].Flip();
                    }));
                    waitTime += CARD_FLIP_DELAY_TIME;
                }
                if (!cardGameObjects[4].ShowHold)
                {
                    core.GameStartCoroutine(core.Wait(waitTime, () =>
                    {
                        cardGameObjects[4].Flip();
                    }));
                }
                // This fires 0.25 s after the last scheduled flip. Example: with no holds, flips
                // happen at 0.2, 0.4, 0.6, 0.8 and 1.0 s, and this runs at 1.25 s. waitTime is not
                // advanced after card 5, so the last flip and the callback timing line up.
                core.GameStartCoroutine(core.Wait(waitTime + 0.25f, () =>
                {
                    //Switch the deal button text upon flip completion
                    SwitchDealButtonText();
                    action?.Invoke();
                }));
            }
        }

        //░▒▓██ DEAL AND DRAW LOGIC ▓▒░

        /// <summary>
        /// Determine winnings uppon second post-hold re-render
        /// </summary>
        private void DetermineWinnings()
        {
            PokerGame poker = PokerGame.Instance;
            if (poker != null)
            {
                HandEvaluator.CardCombinations combination = poker.Evaluator.EvaluateHand(poker.PlayerHand);
                
                //Convert ENUM into a string value for easy dictionary lookup
                string handKey = combination.ToString();

                //Prep dictionary list of poker hands to lookup winnings
                var pokerHandTable = XMLManager.Instance.PokerHandTable;

                //Try to get a hand description and update hand description text
                var handDescription = poker.Evaluator.GetHandDescription();

                //Display the calculated hand
                handText.text = handDescription;
                UpdateTableRowHighlight(combination);

                //Calculate player winnings
                int winnings = 0;
                if (pokerHandTable.ContainsKey(handKey))
                {
                    // Payouts come from the per-bet column for this hand. A hand missing from the
                    // table, or a bet outside 1 to 5, pays 0.
                    switch (playerBet)
                    {
                        case 1:
                            winnings = pokerHandTable[handKey].bet1;
                            break;
                        case 2:
                            winnings = pokerHandTable[handKey].bet2;
                            break;
                        case 3:
                            winnings = pokerHandTable[handKey].bet3;
                            break;
                        case 4:
                            winnings = pokerHandTable[handKey].bet4;
                            break;
                        case 5:
                            winnings = pokerHandTable[handKey].bet5;
                            break;
                        default:
                            break;
                    }
                }

                //Reward the player with possible winnings
                UpdatePlayerCredits(winnings, () =>
                {
                    if (winnings > 0)
                    {
                        winText.text = "WIN: " + winnings;
                    }

                    //Release the hand so the player can bet again
                    ReleaseHand();

                    //Save locally to PlayerPrefs
                    SavePlayerCredits();
                });
            }
        }

        private void ReleaseHand()
        {
            cardsInPlay = false;
            isDealingCards = false;
        }

        /// <summary>
        /// Determine initial hand uppon initial cards flipping post-deal
        /// </summary>
        private void DetermineInitialHand()
        {
            PokerGame poker = PokerGame.Instance;
            if (poker != null)
            {
                HandEvaluator.CardCombinations combination = poker.Evaluator.EvaluateHand(poker.PlayerHand);

                UpdateTableRowHighlight(combination);

                //Try to get a hand description and update hand description text
                var handDescription = poker.Evaluator.GetHandDescription();

                handText.text = handDescription;
            }
        }

        /// <summary>
        /// Draws new cards to player that are not being held. ie fills in holes in player hand
        /// </summary>
        private void DrawNewCards()
        {
            // Holds are frozen here. A click during the draw is ignored, because CardClicked
            // checks this flag.
            cardInteractionEnabled = false;
            isDealingCards = true;
            Core core = Core.Instance;
            PokerGame poker = PokerGame.Instance;
            if (core != null && poker != null)
            {
                // Non-held cards are reset in a first pass, before any new cards are taken from
                // PokerGame.
                for (int i = 0; i < 5; i++)
                {
                    if (!cardGameObjects[i].ShowHold)
                    {
                        cardGameObjects[i].Reset();
                    }
                }
                for (int i = 0; i < 5; i++)
                {
                    if (!cardGameObjects[i].ShowHold)
                    {
                        //Update the card at index i in the PlayerHand array
                        poker.GetNextCard(i);

                        //Update the UI representation of the card
                        cardGameObjects[i].ShowCardValue(poker.PlayerHand[i]);
                    }
                }
                core.GameStartCoroutine(core.Wait(0.1f, () =>
                {
                    FlipPlayerCards(() =>
                    {
                        //Display the results of the hand
                        DoUpdate(ScreenState.RESULTS);
                    });
                }));
            }
        }

        /// <summary>
        /// Main update loop for player interaction based on game screen states
        /// </summary>
        /// <param name="screenState"></param>
        private void DoUpdate(ScreenState screenState)
        {
            switch (screenState)
            {
                case ScreenState.WAIT_FOR_BET:
                    UpdateBetColumnHighlight();
                    break;
                case ScreenState.BETTING:
                    UpdatePlayerBet();
                    UpdateBetColumnHighlight();
                    break;
                case ScreenState.DEAL:
                    // This hides the previous hand's win row before new cards appear.
                    rowHighlight.SetActive(false);
                    DealCards();

                    ShowBetMaxText(false);
                    break;
                case ScreenState.CALCULATE_INITIAL_HAND:
                    DetermineInitialHand();
                    // This is the end of the deal phase. A DRAW press is accepted only after this
                    // point.
                    isDealingCards = false;
                    break;
                case ScreenState.WAIT_FOR_HOLDS:
                    //Handle card holds with UI events
                    break;
                case ScreenState.DRAW:
                    //After holds draw cards
                    DrawNewCards();
                    break;
                case ScreenState.CALCULATE_HAND:
                    break;
                case ScreenState.RESULTS:
                    //Pay player for winning or losing.
                    DetermineWinnings();

                    EnableUIButtons();

                    ShowBetMaxText(true);
                    break;
            }
        }

        //░▒▓██ UPDATERS ▓▒░

        /// <summary>
        /// Updates Player's Credits in the UI
        /// </summary>
        public void UpdatePlayerCreditsText()
        {
            if (playerCreditsText == null)
            {
                Debug.LogWarning("UpdatePlayerCreditsText - playerCreditsText is null.");
                return;
            }
            playerCreditsText.text = "CREDITS: " + playerCredits.ToString();
        }

        /// <summary>
        /// Rewarded Ad Callback
        /// </summary>
        public void RewardPlayerCredits()
        {
            // The reward credits are only counted up here and are not saved. They are saved by the
            // next deal, a finished hand or closing the screen.
            UpdatePlayerCredits(15, () =>
            {
                collectingBonus = false;
            });
        }

        /// <summary>
        /// Rewarded Ad from Video Player Callback
        /// </summary>
        public void VideoAdPlayerCredits()
        {
            // This is the same count-up as the other rewards, with a 25-credit amount.
            UpdatePlayerCredits(25, () =>
            {
                collectingBonus = false;
            });
        }

        /// <summary>
        /// Rewarded Ad Callback
        /// </summary>
        public void PartialRewardPlayerCredits()
        {
            // This is the same count-up as the other rewards, with a 5-credit amount.
            UpdatePlayerCredits(5, () =>
            {
                collectingBonus = false;
            });
        }

        /// <summary>
        /// Disable UI Buttons from being pressed while game is running hands
        /// </summary>
        private void DisableUIButtons()
        {
            // The deal button is not disabled here. Its presses are guarded by the state flags
            // instead.
            menuButton.DisableButton();
            optionsButton.DisableButton();
            bet1Button.DisableButton();
            betMaxButton.DisableButton();
            addCreditsButton.DisableButton();
        }

        /// <summary>
        /// Re-enable UI Buttons after a dealing hands has occurred
        /// </summary>
        private void EnableUIButtons()
        {
            menuButton.EnableButton();
            optionsButton.EnableButton();
            bet1Button.EnableButton();
            betMaxButton.EnableButton();
            addCreditsButton.EnableButton();
        }

        /// <summary>
        /// Hide/Show the bet max text
        /// </summary>
        /// <param name="show"></param>
        private void ShowBetMaxText(bool show)
        {
            if (betMaxText != null)
            {
                betMaxText.SetActive(show);
            }
        }
    }
}
