/*
 * Holds five public bet values, bet1 to bet5, each starting at zero.
 */
namespace Game.Scripts.Poker
{
    class PokerHandTable
    {
        public int bet1 = 0;
        public int bet2 = 0;
        public int bet3 = 0;
        public int bet4 = 0;
        public int bet5 = 0;

        public PokerHandTable()
        {

        }
    }
}
