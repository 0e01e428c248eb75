using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;
using System.Drawing;

namespace Solitaire {
	class EndGameHandler {
		private bool gameWon;
		private List<Stack> stacksToDo;
		public List<Particle> parts;
		private PlayTable table;
		private static float RANDMAXVEL = 4f;
		private static int DELAY = 15;
		private int counterCreatePart;
		private int stackCurrent;
		private bool done;

		public bool GameWon {
			get { return gameWon; }
		}
		public bool Done {
			get { return done; }
		}

		public EndGameHandler(ref PlayTable table) {
			this.table = table;
			this.gameWon = false;
			this.stacksToDo = new List<Stack>();
		}

		/// <summary>
		/// Begins the end game animation.
		/// </summary>
		public void EndGame() {
			stacksToDo = new List<Stack>();
			parts = new List<Particle>();
			gameWon = true;
			// The four piles are emptied in turn, one card from each.
			stacksToDo.Add(table.stacks["pile1"]);
			stacksToDo.Add(table.stacks["pile2"]);
			stacksToDo.Add(table.stacks["pile3"]);
			stacksToDo.Add(table.stacks["pile4"]);
			counterCreatePart = 0;
			stackCurrent = 0;
			done = false;
		}

		/// <summary>
		/// Tests out the end game animation, leaves the first pile one card short.
		/// </summary>
		public void TestEndGame() {
			// Fills pile i with types 1..13 of suit i, which assumes CardSuit values 0..3. gameWon
			// is cleared afterwards, so Update does nothing until EndGame runs again.
			EndGame();
			for(int i = 0; i < stacksToDo.Count; i++) {
				stacksToDo[i].Clear();
				CardSuit suit = (CardSuit) i;
				for(int j = 1; j <= 13; j++) {
					CardType type = (CardType)j;
					stacksToDo[i].AddCard(new Card(suit, type, true), true);
				}
			}
			stacksToDo[0].cards.RemoveAt(stacksToDo[0].NumCards-1);
			gameWon = false;

		}

		public void Reset() {
			gameWon = false;
			stacksToDo = new List<Stack>();
			parts = new List<Particle>();
			done = false;
		}

		/// <summary>
		/// Updates the particles if the game is over.
		/// </summary>
		public void Update(ref View view) {
			if(gameWon && !done) {
				// One card every DELAY + 1 updates. At 60 updates per second that is every 16
				// frames.
				if(counterCreatePart > 0) {
					counterCreatePart--;
				}
				else if(stacksToDo[stackCurrent].NumCards > 0) {
					// Particles read LastCard and lastCardRec, so they are created before the card
					// is removed.
					CreateParticles(stacksToDo[stackCurrent]);
					stacksToDo[stackCurrent].cards.RemoveAt(stacksToDo[stackCurrent].NumCards - 1);
					counterCreatePart = DELAY;
					stackCurrent++;
					if(stackCurrent >= stacksToDo.Count) {
						stackCurrent = 0;
					}
				}

				//update the particles
				for(int i = 0; i < parts.Count; i++) {
					if(parts[i].Alive) {
						parts[i].Update(ref view);
					}
					else {
						parts.RemoveAt(i);
						// Stepping back after RemoveAt keeps the shifted next particle from being
						// skipped.
						i--;
					}
				}

				if(parts.Count == 0 && stacksToDo[0].NumCards == 0) {
					done = true;
				}
			}
		}

		/// <summary>
		/// Creates four particles, one in every corner with regards to a given stack.
		/// </summary>
		/// <param name="stack">The stack to base the particles on.</param>
		public void CreateParticles(Stack stack) {
			Card cardThis = stack.LastCard;
			RectangleF lastStackCard = stack.lastCardRec;
			// The random values are shared per card: particles 0 and 1 use XMax, 2 and 3 use XMin;
			// 0 and 2 use YMax, 1 and 3 use YMin. Each value is in [0,1).
			float XMax = (float)My.rand.NextDouble();
			float XMin = (float)My.rand.NextDouble();
			float YMax = (float)My.rand.NextDouble();
			float YMin = (float)My.rand.NextDouble();
			// (Corner)i assumes Corner has values 0..3.
			for(int i = 0; i < 4; i++) {
				parts.Add(new Particle(new Vector2(lastStackCard.Left, lastStackCard.Y), ref cardThis,
					(Corner)i, i == 0 || i == 1 ? XMax : XMin, i == 0 || i == 2 ? YMax : YMin, 
					new Vector2(PlayTable.CSIZEX, PlayTable.CSIZEY), 
					RANDMAXVEL, 240));
			}
		}

		/// <summary>
		/// Draws the particles if the game is over.
		/// </summary>
		public void Draw() {
			if(gameWon) {
				for(int i = 0; i < parts.Count;i++) {
					parts[i].Draw(ref Card.cardTexture);
				}
			}
		}
	}
}
