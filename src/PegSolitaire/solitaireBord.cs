using System;

namespace Solitaire
{
    /// <summary>
    /// Board state for the 7 by 7 grid, kept with a margin of two cells on every side so that
    /// looking two squares beyond any board square stays inside the array.
    /// </summary>
    public class SolitaireBord
    {
        /// <summary>
        /// true means a peg. Board square (x, y) is stored at [x + 2, y + 2], so (0, 0) is [2, 2]
        /// and the centre (3, 3) is [5, 5].
        /// </summary>
        private bool[,] booltabel;
        [System.Runtime.CompilerServices.IndexerName("isPion")]
        public bool this[int x, int y]
        {
            get
            {
                return booltabel[x + 2, y + 2];
            }
        }
        public SolitaireBord()
        {
            booltabel = new bool[11, 11];

            for (int i = 0; i <= 10; i++)
            {
                for (int j = 0; j <= 10; j++)
                {
                    booltabel[i, j] = true;
                }
            }
            // The margin and the cross's corners start as pegs, so a jump off the board never
            // finds an empty square to land in.
            booltabel[5, 5] = false;
        }
        /// <summary>
        /// Looks only at the neighbour and the landing square, not at whether (x, y) holds a peg
        /// itself. x and y must be 0 to 6, or the reach of 2 leaves the array.
        /// </summary>
        public bool isSprongMogelijk(int x, int y)
        {
            // aangezien de array anders start, zal x en y eerst verhoogd worden met 2.
            x += 2;
            y += 2;
            // er wordt gekeken voor de 4 zijden of er een sprong mogelijk is.
            // eerst wordt gekeken of er een pion aanwezig is om over te springen.
            // vervolgens wordt gekeken of het vierkant waarin gesprongen zal worden, leeg is.
            if (booltabel[x + 1, y] && booltabel[x + 2, y] == false)
            {
                return true;
            }
            if (booltabel[x, y + 1] && booltabel[x, y + 2] == false)
            {
                return true;
            }
            if (booltabel[x - 1, y] && booltabel[x - 2, y] == false)
            {
                return true;
            }
            if (booltabel[x, y - 1] && booltabel[x, y - 2] == false)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Expects a straight two-square jump, such as kanPionVerplaatstWorden accepts. Nothing is
        /// validated here.
        /// </summary>
        public void verplaatsPion(int x1, int y1, int x2, int y2)
        {
            booltabel[x1 + 2, y1 + 2] = false;
            booltabel[x2 + 2, y2 + 2] = true;
            // Swapping makes (x1, y1) the lower end, so the jumped square is always one step past
            // it. From (3, 5) to (3, 3), the swap gives y1 = 3 and clears [5, 6], which is board
            // square (3, 4).
            if (x1 > x2 || y1 > y2)
            {
                // bij sprong naar links moeten plaatsen omgewisseld worden omwille van de berekening
                int wissel = x1;
                x1 = x2;
                x2 = wissel;
                wissel = y1;
                y1 = y2;
                y2 = wissel;
            }
            if (x1 == x2)
            {
                booltabel[x1 + 2, y1 + 3] = false;
            }
            else
            {
                booltabel[x1 + 3, y1 + 2] = false;
            }
        }
        /// <summary>
        /// Takes board positions 0 to 6; the offset of 2 is applied here.
        /// </summary>
        public bool kanPionVerplaatstWorden(int x1, int y1, int x2, int y2)
        {
            // er wordt gekeken naar de parameters doorgevoerd bij het verwijderen van de pion.
            // er wordt gekeken of een pion op de beginpositie aanwezig is en er niks op de eindpositie aanwezig is.
            // vervolgens wordt gekeken of de sprong verticaal of horizontaal mogelijk is.
            if (booltabel[x1 + 2, y1 + 2] && booltabel[x2 + 2, y2 + 2] == false)
            {
                if ((x1 == x2 && System.Math.Abs(y2 - y1) == 2) || (y1 == y2 && System.Math.Abs(x2 - x1) == 2))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }
}
