using System;
using System.Drawing;
using OpenTK;

namespace Solitaire {
	/// <summary>
	/// A camera on the world: position is the world point at the centre of the window and zoom
	/// the window pixels per world unit.
	/// </summary>
	class View {
		private GameWindow window;
		public Vector2 position;
		public double zoom;
		/// <summary>
		/// Game1 passes 1 here; nothing reads it.
		/// </summary>
		public double scale;
		public double rotation;
		public bool enableRounding;

		public View(GameWindow window, Vector2 position, double zoom, double scale, double rotation) {
			this.window = window;
			this.position = position;
			this.zoom = zoom;
			this.scale = scale;
			this.rotation = rotation;
			this.enableRounding = true;
		}

		public Size SizeScreen {
			get { return window.ClientSize; }
		}
		public Vector2 SizeWorld {
			get { return new Vector2((float)(SizeScreen.Width / zoom), (float)(SizeScreen.Height / zoom)); }
		}
		public Vector2 TopLeft {
			get { return position - SizeWorld / 2; }
			set { position = value + SizeWorld / 2; }
		}
		public RectangleF ViewPort {
			get { return new RectangleF(TopLeft.X, TopLeft.Y, SizeWorld.X, SizeWorld.Y); }
		}
		public float LeftWorld {
			get { return ViewPort.Left; }
		}
		public float RightWorld {
			get { return ViewPort.Right; }
		}
		public float BottomWorld {
			get { return ViewPort.Bottom; }
		}

		/// <summary>
		/// The mouse in world coordinates.
		/// </summary>
		public Vector2 MousePos {
			get {
				Vector2 fromCentre = new Vector2(
					(float)((My.MouseScreen.X - SizeScreen.Width / 2f) / zoom),
					(float)((My.MouseScreen.Y - SizeScreen.Height / 2f) / zoom));
				return Calc.RotateAround(fromCentre, Vector2.Zero, (float)-rotation) + position;
			}
		}
		public PointF MousePoint {
			get { return new PointF(MousePos.X, MousePos.Y); }
		}

		/// <summary>
		/// Zooms around the centre of the window.
		/// </summary>
		public void SetZoom(double zoom) {
			this.zoom = zoom;
		}

		public void Update() {
			if(enableRounding) {
				position = new Vector2((float)Math.Round(position.X), (float)Math.Round(position.Y));
			}
		}
	}
}
