/*
 * Runs the SolitaireClass search from a reset start board and checks its best path. The path is
 * replayed move by move from a new Init, and each move must be a legal jump.
 */
using Xunit;

namespace Solitaire.Tests
{
    public class SolitaireClassTests
    {
        [Fact]
        public void RunFromTheStartBoardFindsAValidPath()
        {
            // SolitaireClass is used only through static members, so the test starts it with Reset
            // and then Init.
            SolitaireClass.Reset();
            SolitaireClass.Init();
            int counted = 0;
            SolitaireClass.OnCount(c => counted = c);
            // Run(3000) must report a count of at least 3000 through OnCount and reach a best
            // level of 10 or more. Best holds one move id per level.
            SolitaireClass.Run(3000);
            Assert.True(counted >= 3000);
            Assert.True(SolitaireClass.BestLevel >= 10);
            Assert.Equal(SolitaireClass.BestLevel, SolitaireClass.Best.Count);

            // Replaying the best path from the start is a chain of legal jumps.
            SolitaireClass.Init();
            foreach (int id in SolitaireClass.Best)
            {
                SolitaireMove move = SolitaireClass.Moves.Find(m => m.Id == id);
                Assert.Equal(SolitaireClass.Cell.Full, SolitaireClass.Board[move.From.X, move.From.Y]);
                Assert.Equal(SolitaireClass.Cell.Empty, SolitaireClass.Board[move.To.X, move.To.Y]);
                // The jumped cell is the midpoint of From and To. For a move from (1,3) to (3,3),
                // that is ((1+3)/2, (3+3)/2) = (2,3).
                Assert.Equal(SolitaireClass.Cell.Full, SolitaireClass.Board[(move.From.X + move.To.X) / 2, (move.From.Y + move.To.Y) / 2]);
                SolitaireClass.DoMove(move);
            }
        }
    }
}
