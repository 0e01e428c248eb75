/*
 * Undoable moves on a PlayTable, each a Perform/Undo pair that edits the table passed by ref. Undo
 * works by index and by the top of each list, so it is only correct when the table is in the state
 * its Perform left it, with later actions already undone in reverse order.
 */
using System;
using System.Collections.Generic;

namespace Solitaire {
	class Action {

		public Action() {
		}

		/// <summary>
		/// Does nothing in the base class; each subclass overrides both methods so that Undo
		/// reverses exactly what Perform changed.
		/// </summary>
		public virtual void Perform(ref PlayTable table) {
		}
		public virtual void Undo(ref PlayTable table) {
		}
	}

	class ActionDrawCard : Action {

		public ActionDrawCard() {
		}

		public override void Perform(ref PlayTable table) {
			// Takes the last card of deckDraw as the next draw; an empty deckDraw gives index -1
			// and the List indexer throws.
			table.stacks["deckStack"].AddCard(table.deckDraw[table.deckDraw.Count - 1], true);
			table.deckDraw.RemoveAt(table.deckDraw.Count - 1);
		}
		public override void Undo(ref PlayTable table) {
			// Puts deckStack's top card back at the end of deckDraw, so the next Perform draws
			// that same card again.
			table.deckDraw.Add(table.stacks["deckStack"].LastCard);
			table.stacks["deckStack"].cards.RemoveAt(table.stacks["deckStack"].NumCards - 1);
		}
	}

	class ActionFlipCard : Action {
		public string stack;
		public int index;

		public ActionFlipCard(string stack, int index) {
			this.stack = stack;
			this.index = index;
		}

		public override void Perform(ref PlayTable table) {
			// isFlipped false means face up, so Perform reveals the card and Undo hides it again.
			table.stacks[stack].cards[index].isFlipped = false;
		}
		public override void Undo(ref PlayTable table) {
			table.stacks[stack].cards[index].isFlipped = true;
		}
	}

	class ActionMoveNorm : Action {

		public string fromStack;
		public string toStack;
		public int index1;
		public int index2;

		public ActionMoveNorm(string fromStack, string toStack, int index1, int index2) {
			this.fromStack = fromStack;
			this.toStack = toStack;
			this.index1 = index1;
			this.index2 = index2;
		}

		public override void Perform(ref PlayTable table) {
			int countFix = 0;
			// The i-- holds i at index1 on every pass, so the loop ends only once NumCards falls
			// to index1 as cards leave fromStack.
			for(int i = index1; i < table.stacks[fromStack].NumCards;i++) {
				table.stacks[fromStack].cards[i].isBeingMoved = false;
				// countFix keeps the run in order: moving three cards from index1 3 to index2 5
				// inserts them at 5, 6 and 7.
				table.stacks[fromStack].MoveCard(i, table.stacks[toStack], index2 + countFix);
				i--;
				countFix++;
			}
		}

		public override void Undo(ref PlayTable table) {
			int countFix = 0;
			// Mirrors Perform with the stacks swapped, taking the run back from index2 and
			// reinserting it at index1 onward.
			for(int i = index2; i < table.stacks[toStack].NumCards; i++) {
				table.stacks[toStack].cards[i].isBeingMoved =false;
				table.stacks[toStack].MoveCard(i, table.stacks[fromStack], index1 + countFix);
				i--;
				countFix++;
			}
		}
	}

	class ActionStackDeck : Action {
		public ActionStackDeck() {
		}

		public override void Perform(ref PlayTable table) {
			// Replaces deckDraw outright, so any cards still in it are dropped.
			table.deckDraw = new List<Card>();
			// Walks deckStack from its top card down and copies each card face down, so
			// deckStack's top card is first in deckDraw.
			for(int i = table.stacks["deckStack"].cards.Count - 1; i >= 0; i--) {
				table.deckDraw.Add(new Card(
					table.stacks["deckStack"].cards[i].Suit,
					table.stacks["deckStack"].cards[i].Type,
					false
					)
				);
			}
			table.stacks["deckStack"].Clear();
		}

		public override void Undo(ref PlayTable table) {
			// Perform put deckStack's top card first, so draining deckDraw from the back restores
			// deckStack's original order face up.
			for(int i = table.deckDraw.Count - 1; i >= 0; i--) {
				table.stacks["deckStack"].AddCard(
					new Card(
					table.deckDraw[i].Suit,
					table.deckDraw[i].Type,
					true
					)
					, true);
				table.deckDraw.RemoveAt(i);
			}
		}
	}
}
