/*
 * Drives a shown SolitaireForm through its private mouse handlers, which it finds by reflection,
 * and through its menu items. It reads the board back from the private label grid labeltabel: a
 * label with text X is a peg, an empty text is an empty square, and a null entry is no square at
 * all. Each test gets a fresh form from the constructor and disposes of it afterwards. Drag keeps
 * the real event order, so the release goes to the pressed label with the pointer already over the
 * target.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Solitaire.Tests
{
    public class SolitaireFormTests : IDisposable
    {
        readonly SolitaireForm form = new SolitaireForm();

        /// <summary>
        /// The form is shown so that its labels have screen positions for PointToScreen and
        /// PointToClient in Drag.
        /// </summary>
        public SolitaireFormTests() { form.Show(); }
        public void Dispose() { form.Dispose(); }

        object Field(string name) =>
            typeof(SolitaireForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        Label Square(int row, int column) => ((Label[,])Field("labeltabel"))[row, column];
        void Call(string handler, params object[] args) =>
            typeof(SolitaireForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        // Hover, press, move the pointer and release as the mouse does: the release comes to the
        // pressed square.
        void Drag(int row, int column, int toRow, int toColumn)
        {
            Label from = Square(row, column), to = Square(toRow, toColumn);
            Call("Label_MouseEnter", from, EventArgs.Empty);
            Call("Label_MouseDown", from, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // The real cursor moves to the centre of the target. Its position is then turned into
            // coordinates of the pressed label, which is where the MouseUp arrives.
            Cursor.Position = to.PointToScreen(new Point(to.Width / 2, to.Height / 2));
            Point at = from.PointToClient(Cursor.Position);
            Call("Label_MouseUp", from, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        }

        int Pegs()
        {
            int n = 0;
            foreach (Label l in (Label[,])Field("labeltabel"))
                if (l != null && l.Text == "X") n++;
            return n;
        }

        [Fact]
        public void StartShows33SquaresWithTheCentreEmpty()
        {
            int squares = 0;
            foreach (Label l in (Label[,])Field("labeltabel"))
                if (l != null) squares++;
            // 33 labels exist, and 32 of them hold pegs, so only the centre is empty.
            Assert.Equal(33, squares);
            Assert.Equal(32, Pegs());
            Assert.Equal("", Square(3, 3).Text);
        }

        [Fact]
        public void HoverLightsOnlyAPegThatCanJump()
        {
            Call("Label_MouseEnter", Square(3, 1), EventArgs.Empty);
            Call("Label_MouseEnter", Square(3, 2), EventArgs.Empty);
            // Khaki marks a peg that can jump. (3,2) lies next to the empty centre, has no jump,
            // and stays Crimson.
            Assert.Equal(Color.Khaki, Square(3, 1).BackColor);
            Assert.Equal(Color.Crimson, Square(3, 2).BackColor);
        }

        [Fact]
        public void ReleaseOnTheEmptySquareMakesTheJump()
        {
            Drag(3, 1, 3, 3);
            Assert.Equal("", Square(3, 1).Text);
            Assert.Equal("", Square(3, 2).Text);
            Assert.Equal("X", Square(3, 3).Text);
            Assert.Equal(31, Pegs());
            // After the jump, vakjegeselecteerd is cleared and the start square is back to
            // Crimson.
            Assert.False((bool)Field("vakjegeselecteerd"));
            Assert.Equal(Color.Crimson, Square(3, 1).BackColor);
        }

        [Fact]
        public void IllegalReleaseMakesNoJumpAndEndsTheSelection()
        {
            // The first drag is a one-square move onto a peg, and the second moves four squares.
            // Neither removes a peg, and both leave the selection off.
            Drag(3, 1, 3, 2);
            Drag(1, 3, 5, 3);
            Assert.Equal(32, Pegs());
            Assert.False((bool)Field("vakjegeselecteerd"));
            Assert.Equal(Color.Crimson, Square(3, 1).BackColor);
            Assert.Equal(Color.Crimson, Square(1, 3).BackColor);
        }

        [Fact]
        public void TheEndIsToldWhenNoJumpIsLeft()
        {
            string told = null;
            // The notice of the end is a modal form, so it blocks the last Drag. This timer's
            // ticks run in that form's message loop: they record the caption of any open form
            // other than the board and close it.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f != form) { told = f.Text; f.Close(); break; }
            };
            closer.Start();
            // After these six jumps, 26 pegs are left and no jump remains. Nothing is told before
            // the sixth jump.
            Drag(3, 1, 3, 3);
            Drag(3, 4, 3, 2);
            Drag(1, 3, 3, 3);
            Drag(4, 3, 2, 3);
            Drag(3, 6, 3, 4);
            Assert.Null(told);
            Drag(6, 3, 4, 3);
            closer.Stop();
            Assert.Equal(form.Text, told);
            Assert.Equal(26, Pegs());
        }

        [Fact]
        public void MenuStartsANewGameAndEndsTheProgram()
        {
            MenuStrip menu = form.MainMenuStrip;
            // The menu must end above the top row, whose first square is (0,2).
            Assert.True(menu.Bottom <= Square(0, 2).Top);
            Drag(3, 1, 3, 3);
            // Items[0] restores the start board, and the opening jump works again on it. Items[1]
            // ends the program, which disposes of the form.
            menu.Items[0].PerformClick();
            Assert.Equal(32, Pegs());
            Assert.Equal("", Square(3, 3).Text);
            Drag(3, 1, 3, 3);
            Assert.Equal("X", Square(3, 3).Text);
            menu.Items[1].PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ResizingRescalesTheBoard()
        {
            // A 630 by 630 client area gives squares 70 pixels wide, and neighbouring squares
            // start 70 pixels apart, with no gap between them.
            form.ClientSize = new Size(630, 630);
            Assert.Equal(70, Square(3, 3).Width);
            Assert.Equal(70, Square(3, 4).Left - Square(3, 3).Left);
        }
    }
}
