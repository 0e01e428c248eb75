/*
 * Builds a real OpenTK GameWindow with Game1's size, mode, title and flags, and a Game1 on it,
 * then fetches Game1's private PlayTable by reflection. Input is passed to NativeWindow's
 * protected On methods, found by reflection, so Game1 receives it as ordinary window events. Every
 * input helper ends with at least one Update frame so that the game acts on the input. Positions
 * are given in world coordinates and turned into window pixels through the table's view.
 */
using System;
using System.Reflection;
using OpenTK;
using OpenTK.Input;

namespace Solitaire.Tests
{
    /// <summary>
    /// A Game1 on a GameWindow; input is raised as the window's own events and each frame runs
    /// Game1.Update.
    /// </summary>
    public abstract class TableTestBase : IDisposable
    {
        internal readonly GameWindow window = new GameWindow(Game1.WINDOW_WIDTH, Game1.WINDOW_HEIGHT,
            new OpenTK.Graphics.GraphicsMode(32, 24, 0, 8), Game1.WINDOW_NAME, Game1.WINDOW_FLAGS);
        internal readonly Game1 game;
        internal readonly PlayTable table;

        protected TableTestBase()
        {
            // These input values are reached through the type My rather than through the new
            // Game1. Clearing them keeps a key or button left down by an earlier test from
            // carrying over.
            My.keysLive.Clear();
            My.leftLive = My.rightLive = false;
            game = new Game1(window);
            table = (PlayTable)typeof(Game1).GetField("table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            Frame();
        }

        public void Dispose() { window.Dispose(); }

        /// <summary>
        /// The method is looked up by its name and by the runtime type of args, for example
        /// OnMouseMove with a MouseMoveEventArgs.
        /// </summary>
        void Raise(string method, EventArgs args) =>
            typeof(NativeWindow).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
                .Invoke(window, new object[] { args });

        internal void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
                game.Update(null, EventArgs.Empty);
        }

        internal void Key(Key key, bool down)
        {
            KeyboardKeyEventArgs args = new KeyboardKeyEventArgs();
            // Key is set through reflection, and the other members of the args stay at their
            // defaults.
            typeof(KeyboardKeyEventArgs).GetProperty("Key").SetValue(args, key);
            Raise(down ? "OnKeyDown" : "OnKeyUp", args);
        }

        /// <summary>
        /// Presses the keys together for one frame, then lets them go.
        /// </summary>
        internal void Keys(params Key[] keys)
        {
            // All keys go down before the first frame, so Update sees a combination such as
            // Ctrl+Shift+Z at once. The second frame sees them all released.
            foreach (Key k in keys) Key(k, true);
            Frame();
            foreach (Key k in keys) Key(k, false);
            Frame();
        }

        internal void MoveTo(Vector2 world)
        {
            // From world to screen: subtract the view position, scale by the zoom, and add half
            // the screen size. With zoom 1, view x 100 and a screen 800 wide, world x 150 lands at
            // (150-100)*1+400 = 450.
            Vector2 screen = (world - table.view.position) * (float)table.view.zoom
                + new Vector2(table.view.SizeScreen.Width / 2f, table.view.SizeScreen.Height / 2f);
            Raise("OnMouseMove", new MouseMoveEventArgs((int)Math.Round(screen.X), (int)Math.Round(screen.Y), 0, 0));
            Frame();
        }

        internal void Button(bool down)
        {
            // Button events carry position (0,0), so Click and Drag always move the pointer before
            // pressing.
            Raise(down ? "OnMouseDown" : "OnMouseUp", new MouseButtonEventArgs(0, 0, MouseButton.Left, down));
            Frame();
        }

        internal void Click(Vector2 world)
        {
            MoveTo(world);
            Button(true);
            Button(false);
        }

        internal void Drag(Vector2 from, Vector2 to)
        {
            // Press, move and release each run their own frame, so the drag is spread over three
            // updates.
            MoveTo(from);
            Button(true);
            MoveTo(to);
            Button(false);
        }

        /// <summary>
        /// A point inside the card at index of a stack, clear of the cards lying on it.
        /// </summary>
        internal Vector2 On(string stack, int index) =>
            table.stacks[stack].GetPosForCard(index) + new Vector2(20, 10);

        /// <summary>
        /// frontFacing goes both to the Card and to AddCard, and false puts the card face down.
        /// </summary>
        internal void Put(string stack, CardSuit suit, CardType type, bool frontFacing = true) =>
            table.stacks[stack].AddCard(new Card(suit, type, frontFacing), frontFacing);
    }
}
