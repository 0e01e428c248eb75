using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;

namespace Solitaire {
	/// <summary>
	/// A stack of cards on the table, laid out by its StackType from position.
	/// </summary>
	class Stack {
		/// <summary>
		/// Down fans each card this far below the one under it; Right steps its top three cards
		/// this far to the right, which keeps them clear of pile1.
		/// </summary>
		private static float FANDOWN = 20, FANRIGHT = PlayTable.CSIZEX / 4;

		public List<Card> cards;
		private Vector2 position;
		private StackType type;

		public int NumCards {
			get { return cards.Count; }
		}
		public Card LastCard {
			get { return cards[cards.Count - 1]; }
		}
		public StackType Type {
			get { return type; }
		}
		/// <summary>
		/// The top card's rectangle, or where a first card would lie when the stack is empty.
		/// </summary>
		public RectangleF lastCardRec {
			get { return GetRecForCard(Math.Max(0, NumCards - 1)); }
		}

		public Stack(Vector2 position, StackType type) {
			this.position = position;
			this.type = type;
			cards = new List<Card>();
		}

		public void AddCard(Card card, bool frontFacing = true) {
			card.isFlipped = !frontFacing;
			cards.Add(card);
		}
		public void Clear() {
			cards.Clear();
		}
		/// <summary>
		/// Takes cards[index] out and inserts it into to at toIndex.
		/// </summary>
		public void MoveCard(int index, Stack to, int toIndex) {
			Card card = cards[index];
			cards.RemoveAt(index);
			to.cards.Insert(toIndex, card);
		}

		public Vector2 GetPosForCard(int index) {
			if(type == StackType.Down)
				return position + new Vector2(0, index * FANDOWN);
			if(type == StackType.Right)
				return position + new Vector2(Math.Max(0, index - (NumCards - 3)) * FANRIGHT, 0);
			return position;
		}
		public RectangleF GetRecForCard(int index) {
			Vector2 pos = GetPosForCard(index);
			return new RectangleF(pos.X, pos.Y, PlayTable.CSIZEX, PlayTable.CSIZEY);
		}

		/// <summary>
		/// The index of the card being dragged, or -1. The cards lying on it move with it.
		/// </summary>
		private int MovingIndex() {
			return cards.FindIndex(card => card.isBeingMoved);
		}
		private Vector2 Scale() {
			return new Vector2(PlayTable.CSIZEX / Card.Size.X, PlayTable.CSIZEY / Card.Size.Y);
		}

		public void DrawStack() {
			int moving = MovingIndex();
			for(int i = 0; i < NumCards && i != moving; i++) {
				cards[i].Draw(GetPosForCard(i), Scale());
			}
		}
		public void DrawMovingCards() {
			int moving = MovingIndex();
			if(moving == -1)
				return;
			for(int i = moving; i < NumCards; i++) {
				cards[i].Draw(cards[moving].movingPosition + GetPosForCard(i) - GetPosForCard(moving), Scale());
			}
		}
	}
}
