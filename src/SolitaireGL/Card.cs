/*
 * One playing card with its suit, rank and display flags, drawn from a shared sprite sheet of 13
 * columns by 5 rows. The static cardTexture and highlightTexture must be loaded before Size or
 * Draw are used, because both read them.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using System.Drawing;

namespace Solitaire {
	class Card {
		public static Texture2D cardTexture;
		public static Texture2D highlightTexture;

		public static int CELLSX = 13;
		public static int CELLSY = 5;
		private CardSuit suit;
		private CardType type;
		public bool isFlipped;
		public bool isBeingMoved;
		public Vector2 movingPosition;
		public bool isHighlighted;

		public CardSuit Suit {
			get { return this.suit;}
		}
		public CardType Type {
			get { return this.type;}
		}
		/// <summary>
		/// Picks the card's cell in the sheet: the column comes from the type and the row from the
		/// suit, so a type valued 13 in a suit valued 2 maps to column 12, row 2.
		/// </summary>
		public Point Cell {
			get {
				// Flipped back.
				if(type == CardType.None) {
					return new Point(1, 4);
				}
				// - 1 to remove the none gap basically.
				return new Point((int)type - 1, (int)suit);
			}
		}

		public static Vector2 Size {
			// One cell is the texture size divided by the column and row counts.
			get { return new Vector2(Card.cardTexture.Width / CELLSX, Card.cardTexture.Height / CELLSY); }
		}

		public Color SuitColor {
			get {
				// Clubs and Spades are black; every other suit is red.
				if(suit == CardSuit.Clubs || suit == CardSuit.Spades)
					return Color.Black;
				return Color.Red;
			}
		}

		public Card(CardSuit suit, CardType type, bool frontFacing = true) {
			this.suit = suit;
			this.type = type;
			isBeingMoved = false;
			// isFlipped is stored as the opposite of frontFacing, so the default gives a face-up
			// card.
			isFlipped = !frontFacing;
			this.movingPosition = Vector2.Zero;
			this.isHighlighted = false;

		}
		public void Draw(Vector2 position, Vector2 scale) {
			Draw(position, scale, !this.isFlipped);
		}
		public void Draw(Vector2 position, Vector2 scale, bool frontFacing) {
			// The highlight is drawn first so the card covers it and only its margin shows; at
			// scale 1 it reaches 10 units past each edge, making it 20 units wider and taller.
			if (isHighlighted) {
				RectangleF highL = new RectangleF(position.X, position.Y, Size.X * scale.X, Size.Y * scale.Y);
				highL = Calc.Grow(10 * scale.X, highL);
				Spritebatch.Draw(Card.highlightTexture, new Vector2(highL.X, highL.Y),
					new Vector2(highL.Width, highL.Height));
			}

			if(frontFacing) {
				Spritebatch.Draw(Card.cardTexture, position, new Vector2(Size.X * scale.X, Size.Y * scale.Y),
					0, Color.White, Vector2.Zero, 0, new RectangleF(Cell.X * Size.X, Cell.Y * Size.Y, Size.X, Size.Y));
			}
			else {
				// The back always uses column 0 of row 4 and ignores Cell.
				Spritebatch.Draw(Card.cardTexture, position, new Vector2(Size.X * scale.X, Size.Y * scale.Y),
					0, Color.White, Vector2.Zero, 0, new Rectangle(0, (int)(4 * Size.Y), (int)Size.X, (int)Size.Y));
			}
		}
	}
}
