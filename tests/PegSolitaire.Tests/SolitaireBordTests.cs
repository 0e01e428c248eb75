/*
 * Checks SolitaireBord on a fresh board, where only the centre square (3,3) starts empty. The
 * tests cover which pegs can jump, which moves are legal, and which squares a jump empties and
 * fills.
 */
using Xunit;

namespace Solitaire.Tests
{
    public class SolitaireBordTests
    {
        [Fact]
        public void JumpsArePossibleOnlyTowardsTheEmptySquare()
        {
            SolitaireBord bord = new SolitaireBord();
            // Each of the four pegs two squares straight from the empty centre can jump into it.
            // The peg at (3,2) next to the centre cannot, and neither can (2,2) on a diagonal.
            Assert.True(bord.isSprongMogelijk(3, 1));
            Assert.True(bord.isSprongMogelijk(3, 5));
            Assert.True(bord.isSprongMogelijk(1, 3));
            Assert.True(bord.isSprongMogelijk(5, 3));
            Assert.False(bord.isSprongMogelijk(3, 2));
            Assert.False(bord.isSprongMogelijk(2, 2));
            // The margin holds pegs, so the edge never lands a jump off the board.
            Assert.False(bord.isSprongMogelijk(0, 3));
            // A true value means a peg. The centre reads false, and (-2,-2), outside the grid,
            // reads true.
            Assert.False(bord[3, 3]);
            Assert.True(bord[-2, -2]);
        }

        [Fact]
        public void OnlyStraightTwoSquareJumpsOntoAnEmptySquareAreAllowed()
        {
            SolitaireBord bord = new SolitaireBord();
            // The arguments are from-x, from-y, to-x, to-y. Going from (1,3) to (3,3) jumps
            // straight over (2,3) onto the empty centre.
            Assert.True(bord.kanPionVerplaatstWorden(1, 3, 3, 3));
            // This is a one-square move. Below it, a diagonal move is refused, then a landing on
            // the peg at (3,2), then a start from the empty (3,3).
            Assert.False(bord.kanPionVerplaatstWorden(3, 2, 3, 3));
            Assert.False(bord.kanPionVerplaatstWorden(1, 1, 3, 3));
            Assert.False(bord.kanPionVerplaatstWorden(3, 0, 3, 2));
            Assert.False(bord.kanPionVerplaatstWorden(3, 3, 3, 5));
        }

        [Theory]
        [InlineData(3, 1, 3, 3, 3, 2)]
        [InlineData(3, 5, 3, 3, 3, 4)]
        [InlineData(1, 3, 3, 3, 2, 3)]
        [InlineData(5, 3, 3, 3, 4, 3)]
        public void AJumpInEachDirectionEmptiesTheJumpedSquare(int x1, int y1, int x2, int y2, int xm, int ym)
        {
            SolitaireBord bord = new SolitaireBord();
            // Each row gives the start, the landing and the square between them, which is their
            // midpoint. For (3,1) to (3,3), that square is (3,2).
            bord.verplaatsPion(x1, y1, x2, y2);
            Assert.False(bord[x1, y1]);
            Assert.False(bord[xm, ym]);
            Assert.True(bord[x2, y2]);
        }
    }
}
