/*
 * Connects an OpenTK window to the solitaire game: its load, update, render and resize events go
 * to the handlers here. Each update either runs the PlayTable or, once the table is won, runs the
 * EndGameHandler animation, and a new deal follows when that animation is done. My and Spritebatch
 * are initialized with the window before the View and PlayTable are created, and the
 * EndGameHandler is built on that same table.
 */
using System;
using QuickFont;
using OpenTK;
using Solitaire;
using OpenTK.Graphics;
using OpenTK.Input;
using System.Drawing;

namespace Solitaire {
	class Game1 {
		public OpenTK.GameWindow window;
		public View view;
		public QuickFont.QFont font;

		PlayTable table;
		EndGameHandler endHandle;
		public static double WINDOW_FRAMERATE = 60;
		public static int WINDOW_WIDTH = 591;
		public static int WINDOW_HEIGHT = 480;
		public static String WINDOW_NAME = "Solitaire";
		public static GameWindowFlags WINDOW_FLAGS = GameWindowFlags.Default;

		Texture2D backdrop;

		//constructor
		public Game1(GameWindow window) {
			//loading
			this.window = window;
			window.Load += Load;
			window.Resize += Resize;
			window.RenderFrame += Render;
			window.UpdateFrame += Update;
			// The condition is the literal false, so VSync is always Off.
			window.VSync = false ? VSyncMode.On : VSyncMode.Off;
			My.Initialize(window);
			Spritebatch.Initialize(window);
			view = new View(window,Vector2.Zero,1,1,0);
			view.TopLeft = Vector2.Zero;
			view.enableRounding = false;
			table = new PlayTable(ref view);
			// Must follow the table's creation, because the handler keeps the table it is given.
			endHandle = new EndGameHandler(ref table);
		}

		public void Load(Object sender, EventArgs e) {
			font = new QFont("Content\\TIMESBD.ttf", 16, System.Drawing.FontStyle.Bold);

			//content
			Card.cardTexture = ContentPipe.LoadTexture("CardSheetFourth.png", false);
			Card.highlightTexture = ContentPipe.LoadTexture("CardHighLight.png", false);
			backdrop = ContentPipe.LoadTexture("backdrop.jpg", false);
		}
		public void Close() {
		}
		public void Update(Object sender, EventArgs e) {
			//global library
			My.Update();

			//exit
			if(window.Keyboard[Key.Escape]) {
				Close();
				window.Exit();
			}

			//game
			if(!endHandle.GameWon) {
				table.Update();
				if(table.GameWon) {
					endHandle.EndGame();
				}
			}
			else {
				endHandle.Update(ref table.view);
				// When the animation finishes, the handler is cleared and a fresh game is dealt.
				if(endHandle.Done) {
					endHandle.Reset();
					table.Setup();
				}
			}

			//reset button
			if(My.KeyPress(Key.R)) {
				// R restarts at any time, even in the middle of the win animation.
				table.Setup();
				endHandle.Reset();
			}

			//View
			view.Update();

			//global library
			My.UpdateAfter();
		}
		public void Render(Object sender, EventArgs e) {
			Spritebatch.Clear(OpenTK.Graphics.OpenGL.ClearBufferMask.ColorBufferBit | 
				OpenTK.Graphics.OpenGL.ClearBufferMask.DepthBufferBit);
			// The sprite batch draws the backdrop, then the table, then the win particles on top;
			// the text is printed after End, so it sits above all sprites.
			Spritebatch.Begin(4, view);
			Spritebatch.ClearColor(Color.White, ref view);
			Spritebatch.Draw(backdrop, view.TopLeft, view.SizeWorld, 
				0, Color.White, Vector2.Zero, 4);

			table.Draw();
			if(endHandle.GameWon) {
				endHandle.Draw();
			}

			Spritebatch.End();

			//Text
			QFont.Begin();
			//table
			QFontRenderOptions opts = new QFontRenderOptions();
			opts.Colour = Color.Black;
			font.PushOptions(opts);
			// Centered 20 units above the bottom of the screen; the auto-sort prompt goes 40 units
			// up, and only when the table can win and is neither auto-winning nor already won.
			font.Print(
				"'R' to restart. 'X' to zoom-in", QFontAlignment.Centre,
				new Vector2(table.view.SizeScreen.Width / 2, table.view.SizeScreen.Height - 20));

			//Auto win option
			if(table.CanWin && !table.isAutoWinning && !table.GameWon) {
				opts.Colour = Color.Blue;
				font.PushOptions(opts);
				font.Print(
					"Press 'E' to auto sort!", QFontAlignment.Centre,
					new Vector2(table.view.SizeScreen.Width / 2, table.view.SizeScreen.Height - 40));
			}
			QFont.End();

			window.SwapBuffers();
		}
		public void Resize(Object o, EventArgs e) {
			// The viewport is matched to the new window size first, then QFont and the table take
			// up the change.
			OpenTK.Graphics.OpenGL.GL.Viewport(0, 0, window.Width, window.Height);
			//resizing Qfont
			QFont.InvalidateViewport();
			//resize the table.
			table.ResizeScreen();
		}
	}
}
