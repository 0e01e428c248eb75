/*
 * Unit tests for the solitaire rules: suit comparisons, card overlap by z-order and position, a
 * stack's top card and hit-testing, a full shuffled deal, and score arithmetic. Each test builds
 * its objects fresh and checks only public results, so the tests share no state.
 */
using Xunit;

namespace solitaire.Tests
{
    public class RuleTests
    {
        [Fact]
        public void SuitsMatchAndOpposite()
        {
            Assert.True(Card.SuitsMatch(new Two_Clubs(), new Nine_Clubs()));
            Assert.False(Card.SuitsMatch(new Two_Clubs(), new Two_Spades()));
            Assert.False(Card.SuitsMatch(null, new Two_Spades()));
            Assert.True(Card.SuitsOpposite(new Two_Clubs(), new Two_Hearts()));
            Assert.True(Card.SuitsOpposite(new Two_Diamonds(), new Two_Spades()));
            Assert.False(Card.SuitsOpposite(new Two_Hearts(), new Two_Diamonds()));
            Assert.False(Card.SuitsOpposite(new Two_Clubs(), new Two_Spades()));
            // A null first card counts as opposite to any suit, while SuitsMatch with null returns
            // false.
            Assert.True(Card.SuitsOpposite(null, new Two_Spades()));
        }

        [Fact]
        public void OnTopOfNeedsAHigherZAndAnOverlapPastTheSlip()
        {
            Card under = new Two_Clubs(), over = new Three_Hearts();
            under.SetPosition(0, 0, 1);
            // At x 110 with z 2 the card covers the one at z 1; at 111 it no longer does, so 110
            // is the widest horizontal offset accepted here.
            over.SetPosition(110, 0, 2);
            Assert.True(over.OnTopOf(under));
            Assert.False(under.OnTopOf(over));
            over.SetPosition(111, 0, 2);
            Assert.False(over.OnTopOf(under));
            // A null card is treated as covered.
            Assert.True(over.OnTopOf((Card)null));

            Stack stack = new Stack();
            stack.Add(under);
            over.SetPosition(10, 10, 2);
            Assert.True(over.OnTopOf(stack));
        }

        [Fact]
        public void StackKeepsItsTopAndHitTestsItsCards()
        {
            Stack stack = new Stack();
            Assert.True(stack.Empty);
            Assert.Null(stack.TopCard);
            Card a = new Ace_Spades(), b = new Two_Spades();
            a.SetPosition(0, 0, 1);
            // The card added last becomes TopCard, and a point 40 down falls inside the stack.
            b.SetPosition(0, 30, 2);
            stack.Add(a);
            stack.Add(b);
            Assert.Same(b, stack.TopCard);
            Assert.True(stack.HitTest(10, 40));
            Assert.False(stack.HitTest(500, 40));
            stack.Remove(b);
            Assert.Same(a, stack.TopCard);
            Assert.Equal(1, stack.Count);
        }

        [Fact]
        public void ShuffledDeckDealsEveryCardOnceFaceDown()
        {
            Deck deck = new Deck(50, 80);
            deck.Shuffle();
            var seen = new System.Collections.Generic.HashSet<string>();
            Card card;
            while ((card = deck.NextCard()) != null)
            {
                Assert.True(card.FaceDown);
                // HashSet.Add returns false on a repeat, so each card type may be dealt only once.
                Assert.True(seen.Add(card.GetType().Name));
            }
            Assert.Equal(52, seen.Count);
            // Once the deck is exhausted, ResetCards makes it deal again.
            deck.ResetCards();
            Assert.NotNull(deck.NextCard());
        }

        [Fact]
        public void GameScoreAddsAndDeductsWithoutGoingBelowZero()
        {
            GameScore score = new GameScore(new MainForm());
            score.CardTurned();
            score.DrawToPlay();
            Assert.Equal(10, score.Score);
            score.Duration(10);
            // Duration(10) takes 2 off the 10 points; the later Duration(11) leaves the score at
            // 8.
            Assert.Equal(8, score.Score);
            score.Duration(11);
            Assert.Equal(8, score.Score);
            score.PlayToDraw();
            score.PlayToDraw();
            // Two PlayToDraw calls end the score at 0, not below it.
            Assert.Equal(0, score.Score);
        }
    }
}
