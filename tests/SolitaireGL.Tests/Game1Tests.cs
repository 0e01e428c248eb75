/*
 * Plays Game1 through TableTestBase, which raises window input events and runs Update frames. The
 * tests cover the deal, hover highlights, drawing from the deck, drags, shift clicks, undo and
 * redo keys, zoom, resizing, the automatic win and the new deal after it. They read the PlayTable
 * directly: its named stacks play1 to play7, pile1 to pile4 and deckStack, plus the deckDraw list
 * of cards still to draw. isFlipped true means a card lies face down.
 */
using System.Linq;
using OpenTK;
using OpenTK.Input;
using Xunit;

namespace Solitaire.Tests
{
    public class Game1Tests : TableTestBase
    {
        [Fact]
        public void StartDealsSevenPlayStacksAnd24ToDraw()
        {
            // Play stack i holds i cards, and only its last card is face up.
            for (int i = 1; i <= 7; i++)
            {
                Stack play = table.stacks["play" + i];
                Assert.Equal(i, play.NumCards);
                Assert.False(play.LastCard.isFlipped);
                Assert.All(play.cards.Take(i - 1), c => Assert.True(c.isFlipped));
            }
            Assert.Equal(24, table.deckDraw.Count);
            Assert.Equal(0, table.stacks["deckStack"].NumCards);
        }

        [Fact]
        public void HoverHighlightsTheCardAndTheCardsOnIt()
        {
            // Pointing inside the sixth card of play7 highlights that card and the one card lying
            // on it. Moving to (300,460), where no card of play7 lies, clears every highlight.
            MoveTo(On("play7", 5));
            Assert.Equal(new[] { false, false, false, false, false, true, true },
                table.stacks["play7"].cards.Select(c => c.isHighlighted));
            MoveTo(new Vector2(300, 460));
            Assert.DoesNotContain(table.stacks["play7"].cards, c => c.isHighlighted);
        }

        [Fact]
        public void ClickOnTheDeckDrawsAndOnItsEmptyOutlineTurnsTheCardsBack()
        {
            // Positions are world coordinates. A point 5 pixels inside deckDrawRec is a point on
            // the deck to draw from.
            Vector2 deck = new Vector2(table.deckDrawRec.X + 5, table.deckDrawRec.Y + 5);
            Click(deck);
            Assert.Equal(23, table.deckDraw.Count);
            Assert.Equal(1, table.stacks["deckStack"].NumCards);
            // After 24 draws, deckDraw is empty. One more click on its empty outline moves all 24
            // cards back, and none stays in deckStack.
            for (int i = 0; i < 23; i++) Click(deck);
            Assert.Empty(table.deckDraw);
            Click(deck);
            Assert.Equal(24, table.deckDraw.Count);
            Assert.Equal(0, table.stacks["deckStack"].NumCards);
        }

        [Fact]
        public void DragMovesACardWithTheCardsOnItAndAnIllegalDropSpringsBack()
        {
            // ClearCards empties the table, so only the cards put below are in play.
            table.ClearCards();
            Put("play1", CardSuit.Spades, CardType.King);
            Put("play2", CardSuit.Hearts, CardType.Queen);
            Put("play2", CardSuit.Clubs, CardType.Jack);
            Put("play3", CardSuit.Diamands, CardType.Queen);

            // The queen of hearts, with the jack of clubs on it, is dropped on the queen of
            // diamonds. Same rank is refused, so both cards spring back and none stays marked as
            // being moved.
            Drag(On("play2", 0), On("play3", 1));
            Assert.Equal(2, table.stacks["play2"].NumCards);
            Assert.False(table.stacks["play2"].cards[0].isBeingMoved);

            // Onto the king of spades the same pair is legal, and the whole run moves, leaving
            // play2 empty.
            Drag(On("play2", 0), On("play1", 1));
            Assert.Equal(0, table.stacks["play2"].NumCards);
            Assert.Equal(new[] { CardType.King, CardType.Queen, CardType.Jack },
                table.stacks["play1"].cards.Select(c => c.Type).ToArray());
        }

        [Fact]
        public void ClickOnAFaceDownTopCardTurnsIt()
        {
            // Removing the face-up top card leaves a face-down card on top, and a click turns it
            // up.
            table.stacks["play2"].cards.RemoveAt(1);
            Click(On("play2", 0));
            Assert.False(table.stacks["play2"].LastCard.isFlipped);
        }

        [Fact]
        public void ShiftClickMovesACardToTheFirstStackThatTakesIt()
        {
            table.ClearCards();
            Put("play3", CardSuit.Hearts, CardType.Ace);
            Put("play4", CardSuit.Hearts, CardType.Two);
            // While shift is down, each click sends the card to the first stack that takes it. The
            // ace and then the two of hearts both end up in pile1.
            Key(OpenTK.Input.Key.ShiftLeft, true);
            Click(On("play3", 0));
            Click(On("play4", 0));
            Key(OpenTK.Input.Key.ShiftLeft, false);
            Assert.Equal(2, table.stacks["pile1"].NumCards);
        }

        [Fact]
        public void UndoAndRedoFollowTheirKeys()
        {
            Vector2 deck = new Vector2(table.deckDrawRec.X + 5, table.deckDrawRec.Y + 5);
            Click(deck);
            Click(deck);
            // Two draws, then U and Ctrl+Z each undo one draw, and Ctrl+U and Ctrl+Shift+Z each
            // redo one. The deckStack count goes 2, 1, 0, 1, 2.
            Keys(OpenTK.Input.Key.U);
            Assert.Equal(1, table.stacks["deckStack"].NumCards);
            Keys(OpenTK.Input.Key.ControlLeft, OpenTK.Input.Key.Z);
            Assert.Equal(0, table.stacks["deckStack"].NumCards);
            Keys(OpenTK.Input.Key.ControlLeft, OpenTK.Input.Key.U);
            Assert.Equal(1, table.stacks["deckStack"].NumCards);
            Keys(OpenTK.Input.Key.ControlLeft, OpenTK.Input.Key.ShiftLeft, OpenTK.Input.Key.Z);
            Assert.Equal(2, table.stacks["deckStack"].NumCards);
        }

        [Fact]
        public void XTogglesTheZoom()
        {
            // The first X zooms in beyond 1, and the second brings the zoom back to 1 or less.
            Keys(OpenTK.Input.Key.X);
            double zoomed = table.view.zoom;
            Assert.True(zoomed > 1);
            Keys(OpenTK.Input.Key.X);
            Assert.True(table.view.zoom < zoomed);
            Assert.True(table.view.zoom <= 1);
        }

        [Fact]
        public void AResizeRefitsTheZoom()
        {
            // The new size may take effect only once window events are processed. The loop pumps
            // them for at most 100 rounds of 10 ms until the height is 240, at which point the
            // table fits only at a zoom below 1.
            window.ClientSize = new System.Drawing.Size(591, 240);
            for (int i = 0; i < 100 && window.ClientSize.Height != 240; i++)
            {
                window.ProcessEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(table.view.zoom < 1);
        }

        [Fact]
        public void EAutoSortsOnceEveryCardIsUp()
        {
            table.ClearCards();
            // Laying kings first and aces last, suit s into play s+1, leaves every play stack
            // descending with its ace on top.
            for (int t = 13; t >= 1; t--)
                for (int s = 0; s < 4; s++)
                    Put("play" + (s + 1), (CardSuit)s, (CardType)t);
            Keys(OpenTK.Input.Key.E);
            // CanWin is still false after the cards are put, so this first E starts nothing. After
            // FlipCard on play1, CanWin reads true and E starts the automatic sort.
            Assert.False(table.CanWin);
            table.FlipCard("play1");
            Assert.True(table.CanWin);
            Keys(OpenTK.Input.Key.E);
            // The sort moves cards over several frames. Up to 60 frames are allowed for all 52
            // cards to reach the piles.
            for (int i = 0; i < 60 && !table.GameWon; i++) Frame();
            Assert.True(table.GameWon);
            Assert.Equal(52, Enumerable.Range(1, 4).Sum(i => table.stacks["pile" + i].NumCards));
        }

        [Fact]
        public void AWinPlaysTheEndAnimationAndDealsAgain()
        {
            table.ClearCards();
            for (int s = 0; s < 4; s++)
                for (int t = 1; t <= 13; t++)
                    Put("pile" + (s + 1), (CardSuit)s, (CardType)t);
            // pile4 loses its king, which play1 then holds. Dropping the king on pile4, at a point
            // on its first card, completes all four piles.
            table.stacks["pile4"].cards.RemoveAt(12);
            Put("play1", CardSuit.Spades, CardType.King);
            Drag(On("play1", 0), table.stacks["pile4"].GetPosForCard(0) + new Vector2(20, 10));
            Frame();
            EndGameHandler end = (EndGameHandler)typeof(Game1).GetField("endHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game);
            Assert.True(end.GameWon);
            // Sixty frames in, the end animation has parts. After 2000 more frames it has finished
            // and a fresh deal is on the table.
            Frame(60);
            Assert.NotEmpty(end.parts);
            Frame(2000);
            Assert.False(end.GameWon);
            Assert.Equal(24, table.deckDraw.Count);
            Assert.Equal(7, table.stacks["play7"].NumCards);
        }

        [Fact]
        public void RDealsAgain()
        {
            // R after a draw deals again: all 24 cards are back in deckDraw and deckStack is
            // empty.
            Click(new Vector2(table.deckDrawRec.X + 5, table.deckDrawRec.Y + 5));
            Keys(OpenTK.Input.Key.R);
            Assert.Equal(24, table.deckDraw.Count);
            Assert.Equal(0, table.stacks["deckStack"].NumCards);
        }
    }
}
