using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using Game.Scripts.Poker;

namespace Game.Scripts.XML
{
    /// <summary>
    /// The game's data read from XML. The pay table is read once, on first use.
    /// </summary>
    class XMLManager
    {
        const string POKER_HAND_TABLE_PATH = "Data/XML/poker_hand_table";

        static XMLManager instance;
        Dictionary<string, PokerHandTable> pokerHandTable;

        public static XMLManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new XMLManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// The pay for bets 1 to 5 of each paying hand, keyed by the hand's CardCombinations name.
        /// </summary>
        public Dictionary<string, PokerHandTable> PokerHandTable
        {
            get
            {
                if (pokerHandTable == null)
                {
                    pokerHandTable = new Dictionary<string, PokerHandTable>();
                    var document = XDocument.Parse(Resources.Load<TextAsset>(POKER_HAND_TABLE_PATH).text);
                    foreach (var hand in document.Root.Elements("hand"))
                    {
                        var row = new PokerHandTable();
                        row.bet1 = (int)hand.Attribute("bet1");
                        row.bet2 = (int)hand.Attribute("bet2");
                        row.bet3 = (int)hand.Attribute("bet3");
                        row.bet4 = (int)hand.Attribute("bet4");
                        row.bet5 = (int)hand.Attribute("bet5");
                        pokerHandTable[(string)hand.Attribute("name")] = row;
                    }
                }
                return pokerHandTable;
            }
        }
    }
}
