/*
 * Creates the OpenTK window with Game1's size, title and flags, 32-bit color, 24-bit depth, no
 * stencil and 8 samples, gives it to Game1, then runs the loop at Game1's rate.
 */
#region Using Statements
using System;

using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
#endregion

namespace Solitaire
{
    class Program
    {
        #region Main Method
        [STAThread]
        static void Main(string[] args)
        {
            //Create Window
            GameWindow window = new GameWindow(Game1.WINDOW_WIDTH, Game1.WINDOW_HEIGHT,
                new OpenTK.Graphics.GraphicsMode(32, 24, 0, 8), Game1.WINDOW_NAME, Game1.WINDOW_FLAGS);

            //Start Game Loop
            Game1 game = new Game1(window);
            window.Run(Game1.WINDOW_FRAMERATE);
        }
        #endregion
    }
}
