/*
 * Keeps an ordered pile of cards whose last element is the top: Add pushes, NextCard pops and
 * TopCard peeks. Hit testing and Underneath check every card in the pile, not just the top one.
 */
using System;
using System.Collections;

namespace solitaire {
    public class Stack {
        protected ArrayList cards;

        public Stack()
        {
            cards = new ArrayList();
        }

        /// <summary>
        /// True if the point lies inside any card, whatever its z order.
        /// </summary>
        public bool HitTest(int px, int py)
        {
            foreach (Card c in cards)
            {
                if (c.HitTest(px, py))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when card has a higher z than some card here and overlaps it beyond their slips, as
        /// judged by Card.OnTopOf.
        /// </summary>
        public bool Underneath(Card card)
        {
            foreach (Card c in cards)
            {
                if (card.OnTopOf(c))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Null cards are dropped without error.
        /// </summary>
        public void Add(Card card)
        {
            if (card != null)
                cards.Add(card);
        }

        public bool Empty
        {
            get
            {
                if (cards == null || cards.Count == 0)
                {
                    return true;
                }
                return false;
            }
        }

        public Card TopCard
        {
            get
            {
                if (cards == null || cards.Count == 0)
                {
                    return null;
                }
                return (Card)cards[cards.Count - 1];
            }
        }

        public int Count
        {
            get
            {
                if (cards != null)
                {
                    return cards.Count;
                }
                return 0;
            }
        }
        /// <summary>
        /// Removes and returns the top card; returns null when the pile is empty.
        /// </summary>
        public Card NextCard()
        {
            if (cards == null || cards.Count == 0)
                return null;
            Card c = (Card)cards[cards.Count - 1];
            cards.RemoveAt(cards.Count - 1);
            return c;
        }
        public bool Contains(Card card)
        {
            if (cards == null)
            {
                return false;
            }
            return cards.Contains(card);
        }

        /// <summary>
        /// Removing a card that is not in the pile leaves the pile unchanged.
        /// </summary>
        public void Remove(Card card)
        {
            if (cards != null)
            {
                cards.Remove(card);
            }
        }
        public void Clear()
        {
            if (cards != null)
            {
                cards.Clear();
            }
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            if (cards != null)
            {
                return cards.GetEnumerator();
            }
            // Reached only if cards has been set to null.
            return null;
        }
    }
}
