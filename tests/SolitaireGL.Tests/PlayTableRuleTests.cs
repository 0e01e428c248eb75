/*
 * Checks PlayTable's rules directly, without input: placing, undo and redo of moves, drawing and
 * restacking the deck, and the win checks. The constructor clears all cards, so each test lays out
 * only what it needs. CheckCanPlace takes the target stack first and the source second, while
 * MoveCard takes the source first. The index picks the source card that moves together with any
 * cards on it.
 */
using System.Linq;
using Xunit;

namespace Solitaire.Tests
{
    public class PlayTableRuleTests : TableTestBase
    {
        public PlayTableRuleTests() { table.ClearCards(); }

        [Fact]
        public void CheckCanPlaceFollowsThePlayAndPileRules()
        {
            Put("play1", CardSuit.Spades, CardType.King);
            Put("play2", CardSuit.Hearts, CardType.Queen);
            Put("play3", CardSuit.Diamands, CardType.Queen);
            Put("play3", CardSuit.Hearts, CardType.Ace);
            Put("play4", CardSuit.Clubs, CardType.Jack);
            Put("play5", CardSuit.Hearts, CardType.Two);
            Put("play5", CardSuit.Clubs, CardType.Two);

            // An empty play stack takes the king of spades but not the queen of hearts.
            Assert.True(table.CheckCanPlace("play6", "play1", 0));
            Assert.False(table.CheckCanPlace("play6", "play2", 0));
            // The queen of hearts may go on the king of spades, one rank lower and of the other
            // colour.
            Assert.True(table.CheckCanPlace("play1", "play2", 0));
            // The queen of diamonds, with the ace on it, may not go on another queen. The jack of
            // clubs may not go on a king two ranks higher.
            Assert.False(table.CheckCanPlace("play2", "play3", 0));
            Assert.False(table.CheckCanPlace("play1", "play4", 0));

            // An empty pile refuses a queen but takes the ace of hearts lying at index 1 of play3.
            Assert.False(table.CheckCanPlace("pile1", "play2", 0));
            Assert.True(table.CheckCanPlace("pile1", "play3", 1));
            table.MoveCard("play3", "pile1");
            // With the ace of hearts on pile1, play5 offers the two of hearts carrying the two of
            // clubs at index 0, and the two of clubs alone at index 1. Both are refused.
            Assert.False(table.CheckCanPlace("pile1", "play5", 0));
            Assert.False(table.CheckCanPlace("pile1", "play5", 1));
            // deckStack takes no card from a play stack.
            Assert.False(table.CheckCanPlace("deckStack", "play1", 0));
        }

        [Fact]
        public void MoveCardOfARunIsUndoneAndRedoneInOrder()
        {
            Put("play1", CardSuit.Spades, CardType.King);
            Put("play2", CardSuit.Clubs, CardType.Two, false);
            Put("play2", CardSuit.Hearts, CardType.Queen);
            Put("play2", CardSuit.Clubs, CardType.Jack);
            // Moving from index 1 of play2 carries the queen and jack onto the king and leaves the
            // face-down two on top.
            table.MoveCard("play2", "play1", 1);
            Assert.Equal(new[] { CardType.King, CardType.Queen, CardType.Jack }, table.stacks["play1"].cards.Select(c => c.Type).ToArray());

            // The first undo brings the queen and jack back above the two.
            table.UndoAction();
            Assert.Equal(new[] { CardType.Two, CardType.Queen, CardType.Jack }, table.stacks["play2"].cards.Select(c => c.Type).ToArray());
            Assert.Equal(1, table.stacks["play1"].NumCards);
            // A second undo and two redos are also accepted. Only the card counts are checked
            // here, and the second redo leaves three cards on play1.
            table.UndoAction();
            Assert.Equal(3, table.stacks["play2"].NumCards);

            table.RedoAction();
            Assert.Equal(3, table.stacks["play1"].NumCards);
            table.RedoAction();
            Assert.Equal(3, table.stacks["play1"].NumCards);
        }

        [Fact]
        public void DrawAndRestackAreUndoneInTheirOrder()
        {
            // DrawCard takes from the end of deckDraw. The list is Five, Six, so Six is drawn
            // first and deckStack reads Six, Five, both face up.
            table.deckDraw.Add(new Card(CardSuit.Clubs, CardType.Five, false));
            table.deckDraw.Add(new Card(CardSuit.Hearts, CardType.Six, false));
            table.DrawCard();
            table.DrawCard();
            Assert.Equal(new[] { CardType.Six, CardType.Five }, table.stacks["deckStack"].cards.Select(c => c.Type).ToArray());
            Assert.All(table.stacks["deckStack"].cards, c => Assert.False(c.isFlipped));

            // RestackDeck puts the cards back face down as Five, Six, so the next draw would again
            // give Six first.
            table.RestackDeck();
            Assert.Equal(0, table.stacks["deckStack"].NumCards);
            Assert.Equal(new[] { CardType.Five, CardType.Six }, table.deckDraw.Select(c => c.Type).ToArray());
            Assert.All(table.deckDraw, c => Assert.True(c.isFlipped));

            // The first undo reverses the restack. The second reverses the last draw, leaving only
            // the Five in deckDraw, so the next draw puts the Five on deckStack.
            table.UndoAction();
            Assert.Empty(table.deckDraw);
            Assert.Equal(new[] { CardType.Six, CardType.Five }, table.stacks["deckStack"].cards.Select(c => c.Type).ToArray());
            table.UndoAction();
            Assert.Equal(CardType.Five, table.deckDraw.Single().Type);
            table.DrawCard();
            Assert.Equal(CardType.Five, table.stacks["deckStack"].LastCard.Type);
        }

        [Fact]
        public void CheckWinNeedsAllFourPilesFull()
        {
            for (int s = 0; s < 4; s++)
                for (int t = 1; t <= 13; t++)
                    Put("pile" + (s + 1), (CardSuit)s, (CardType)t);
            // Without pile2's king only 51 cards lie on the piles, so CheckWin leaves GameWon
            // false. Putting the king back makes it true.
            table.stacks["pile2"].cards.RemoveAt(12);
            table.CheckWin();
            Assert.False(table.GameWon);
            Put("pile2", CardSuit.Diamands, CardType.King);
            table.CheckWin();
            Assert.True(table.GameWon);
        }

        [Fact]
        public void CheckCanWinWaitsForTheDeckAndEveryFaceDownCard()
        {
            // A face-down card on play1 and a card in deckDraw each keep CanWin false. CheckCanWin
            // is called again after each change, and FlipCard on play1 sets CanWin by itself.
            Put("play1", CardSuit.Clubs, CardType.Two, false);
            table.deckDraw.Add(new Card(CardSuit.Clubs, CardType.Three, false));
            table.CheckCanWin();
            Assert.False(table.CanWin);
            table.deckDraw.Clear();
            table.CheckCanWin();
            Assert.False(table.CanWin);
            table.FlipCard("play1");
            Assert.True(table.CanWin);
        }

        [Fact]
        public void MoveOneForAutoWinMovesOneCardAtATime()
        {
            // Each call moves one card to a pile: first the ace of hearts, then the two. The three
            // of spades has nowhere to go, so the third call returns false and play3 keeps its
            // card.
            Put("play1", CardSuit.Hearts, CardType.Two);
            Put("play2", CardSuit.Hearts, CardType.Ace);
            Put("play3", CardSuit.Spades, CardType.Three);
            Assert.True(table.MoveOneForAutoWin());
            Assert.Equal(CardType.Ace, table.stacks["pile1"].LastCard.Type);
            Assert.True(table.MoveOneForAutoWin());
            Assert.Equal(CardType.Two, table.stacks["pile1"].LastCard.Type);
            Assert.False(table.MoveOneForAutoWin());
            Assert.Equal(1, table.stacks["play3"].NumCards);
        }
    }
}
