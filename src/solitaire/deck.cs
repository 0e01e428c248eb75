/*
 * Holds the 52 cards of a deck in an ArrayList and deals them in order, moving an index forward
 * without removing anything. Shuffle randomizes the order and calls ResetCards, which rewinds
 * dealing and turns every card face down. ResizeCards passes a new size to every card. The card
 * size fields must be set before CreateCards runs, because every card is built at that size.
 */
using System;
using System.Collections;

namespace solitaire {
    public class Deck {
        /// <summary>
        /// Clears first, so calling it again rebuilds a fresh set. It adds Diamonds, Clubs, Hearts,
        /// then Spades, each suit from Ace, then King down to Two, for 52 cards.
        /// </summary>
        private void CreateCards()
        {
            cards.Clear();
            cards.Add(new Ace_Diamonds(card_width, card_height));
            cards.Add(new King_Diamonds(card_width, card_height));
            cards.Add(new Queen_Diamonds(card_width, card_height));
            cards.Add(new Jack_Diamonds(card_width, card_height));
            cards.Add(new Ten_Diamonds(card_width, card_height));
            cards.Add(new Nine_Diamonds(card_width, card_height));
            cards.Add(new Eight_Diamonds(card_width, card_height));
            cards.Add(new Seven_Diamonds(card_width, card_height));
            cards.Add(new Six_Diamonds(card_width, card_height));
            cards.Add(new Five_Diamonds(card_width, card_height));
            cards.Add(new Four_Diamonds(card_width, card_height));
            cards.Add(new Three_Diamonds(card_width, card_height));
            cards.Add(new Two_Diamonds(card_width, card_height));
            cards.Add(new Ace_Clubs(card_width, card_height));
            cards.Add(new King_Clubs(card_width, card_height));
            cards.Add(new Queen_Clubs(card_width, card_height));
            cards.Add(new Jack_Clubs(card_width, card_height));
            cards.Add(new Ten_Clubs(card_width, card_height));
            cards.Add(new Nine_Clubs(card_width, card_height));
            cards.Add(new Eight_Clubs(card_width, card_height));
            cards.Add(new Seven_Clubs(card_width, card_height));
            cards.Add(new Six_Clubs(card_width, card_height));
            cards.Add(new Five_Clubs(card_width, card_height));
            cards.Add(new Four_Clubs(card_width, card_height));
            cards.Add(new Three_Clubs(card_width, card_height));
            cards.Add(new Two_Clubs(card_width, card_height));
            cards.Add(new Ace_Hearts(card_width, card_height));
            cards.Add(new King_Hearts(card_width, card_height));
            cards.Add(new Queen_Hearts(card_width, card_height));
            cards.Add(new Jack_Hearts(card_width, card_height));
            cards.Add(new Ten_Hearts(card_width, card_height));
            cards.Add(new Nine_Hearts(card_width, card_height));
            cards.Add(new Eight_Hearts(card_width, card_height));
            cards.Add(new Seven_Hearts(card_width, card_height));
            cards.Add(new Six_Hearts(card_width, card_height));
            cards.Add(new Five_Hearts(card_width, card_height));
            cards.Add(new Four_Hearts(card_width, card_height));
            cards.Add(new Three_Hearts(card_width, card_height));
            cards.Add(new Two_Hearts(card_width, card_height));
            cards.Add(new Ace_Spades(card_width, card_height));
            cards.Add(new King_Spades(card_width, card_height));
            cards.Add(new Queen_Spades(card_width, card_height));
            cards.Add(new Jack_Spades(card_width, card_height));
            cards.Add(new Ten_Spades(card_width, card_height));
            cards.Add(new Nine_Spades(card_width, card_height));
            cards.Add(new Eight_Spades(card_width, card_height));
            cards.Add(new Seven_Spades(card_width, card_height));
            cards.Add(new Six_Spades(card_width, card_height));
            cards.Add(new Five_Spades(card_width, card_height));
            cards.Add(new Four_Spades(card_width, card_height));
            cards.Add(new Three_Spades(card_width, card_height));
            cards.Add(new Two_Spades(card_width, card_height));
        }
        /// <summary>
        /// Field initializers run before either constructor body, so the default 165 by 255 size is
        /// in place when Deck() calls CreateCards.
        /// </summary>
        protected System.Collections.ArrayList cards = new System.Collections.ArrayList();
        private int card_width = 165;
        private int card_height = 255;
        /// <summary>
        /// Position of the next card NextCard hands out, from 0 up to the card count.
        /// </summary>
        private int cur_index = 0;

        public Deck()
        {
            CreateCards();
        }
        public Deck(int card_width, int card_height)
        {
            this.card_width = card_width;
            this.card_height = card_height;

            CreateCards();
        }
        /// <summary>
        /// Returns the same value as Count.
        /// </summary>
        public int NumCards
        {
            get
            {
                return cards.Count;
            }
        }
        public int Count
        {
            get
            {
                return cards.Count;
            }
        }
        public int CardWidth
        {
            get
            {
                return card_width;
            }
        }
        public int CardHeight
        {
            get
            {
                return card_height;
            }
        }
        /// <summary>
        /// Always the card at index 0, regardless of how many cards have been dealt; null when the
        /// list is empty.
        /// </summary>
        public Card TopCard
        {
            get
            {
                if (cards.Count > 0)
                {
                    return (Card)cards[0];
                }
                return null;
            }
        }
        /// <summary>
        /// Makes 52 * 15000 = 780,000 swap attempts between two random positions, skipping attempts
        /// where both positions match. NextDouble is below 1, so each index stays below the count.
        /// Afterwards the deal restarts from the first card with all cards face down.
        /// </summary>
        public void Shuffle()
        {
            int index1;
            int index2;
            Random r = new Random();

            for (int i = 0; i < cards.Count * 15000; i++)
            {
                index1 = (int)(r.NextDouble() * cards.Count);
                index2 = (int)(r.NextDouble() * cards.Count);
                if (index1 != index2)
                {
                    Card c = (Card)cards[index1];
                    cards[index1] = cards[index2];
                    cards[index2] = c;
                }
            }
            ResetCards();
        }
        /// <summary>
        /// Returns cards in list order without removing them. It returns null once every card has
        /// been dealt, until ResetCards or Shuffle rewinds the index.
        /// </summary>
        public Card NextCard()
        {
            if (cur_index == cards.Count)
                return null;
            Card c = (Card)cards[cur_index];
            cur_index++;
            return c;
        }
        public void ResetCards()
        {
            cur_index = 0;
            foreach (Card c in cards)
            {
                c.FaceDown = true;
            }
        }
        /// <summary>
        /// Each card's Resize is virtual, so subclasses can redraw themselves at the new size.
        /// </summary>
        public void ResizeCards(int width, int height)
        {
            this.card_width = width;
            this.card_height = height;
            foreach (Card c in cards)
            {
                c.Resize(width, height);
            }
        }
        /// <summary>
        /// Enumerates every card, dealt or not, so foreach works over a Deck.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return cards.GetEnumerator();
        }
    }
}
