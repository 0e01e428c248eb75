/*
 * Drives a shown MainForm by calling its private mouse handlers, menu Click methods and timer
 * ticks through reflection, and reads its private stacks and flags the same way. Press sends a
 * MouseDown at a card's top centre and Release sends a MouseUp, with a MouseMove between them
 * where a card is dragged. Answer closes modal dialogs from a timer whose ticks run in the
 * dialog's message loop. Some tests leave saved settings changed, such as the card back, AutoAlign
 * and AutoFinish. Toggles like the rules and peek mode are read first, because their starting
 * state comes from those settings.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace solitaire.Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// This field is not readonly because one test closes the form and replaces it with a new
        /// one.
        /// </summary>
        MainForm form = new MainForm();

        public MainFormTests() { form.Show(); Application.DoEvents(); }
        /// <summary>
        /// A test may already have disposed of the form through Exit or Close.
        /// </summary>
        public void Dispose() { if (!form.IsDisposed) form.Dispose(); }

        object Field(string name) =>
            typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        void Call(string handler, params object[] args) =>
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        /// <summary>
        /// Menu handlers are named after their item with _Click appended, and they get the form as
        /// sender.
        /// </summary>
        void Menu(string item) => Call(item + "_Click", form, EventArgs.Empty);
        Stack Stack(string name) => (Stack)Field(name);
        Stack Play(int i) => ((Stack[])Field("play_stack"))[i];

        /// <summary>
        /// The press point is the card's horizontal centre, 5 pixels below its top edge. For a card
        /// at (100,200) that is 71 wide, the point is (135,205).
        /// </summary>
        void Press(Card card, MouseButtons button = MouseButtons.Left, int clicks = 1) =>
            Call("MainForm_MouseDown", form, new MouseEventArgs(button, clicks, card.pos_x + card.Width / 2, card.pos_y + 5, 0));
        void Release(int x, int y, MouseButtons button = MouseButtons.Left) =>
            Call("MainForm_MouseUp", form, new MouseEventArgs(button, 1, x, y, 0));

        // Closes the next dialog that opens after pressing the given button in it.
        void Answer(Action<Form> answer)
        {
            // The timer starts before the menu call that opens the modal dialog. It stops before
            // answering, so the answer is given to one dialog only, the first open form other than
            // the main one.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f != form) { timer.Stop(); answer(f); break; }
            };
            timer.Start();
        }

        [Fact]
        public void StartAndDealLaySevenPlayStacksAnd24InTheStock()
        {
            // Each round presses the stock once and then deals. The second round checks that Deal
            // restores seven play stacks of 1 to 7 cards, 24 in down_stack and none in up_stack.
            for (int round = 0; round < 2; round++)
            {
                for (int i = 0; i < 7; i++)
                {
                    Assert.Equal(i + 1, Play(i).Count);
                    Assert.False(Play(i).TopCard.FaceDown);
                }
                Assert.Equal(24, Stack("down_stack").Count);
                Assert.Equal(0, Stack("up_stack").Count);
                Press(Stack("down_stack").TopCard);
                Menu("menuItem_Deal");
            }
        }

        [Fact]
        public void StockDrawsThreeOrOneAndItsEmptyPlaceTurnsTheCardsBack()
        {
            // Draw three adds three cards to up_stack, and draw one then adds one more. The quick
            // menu item names the current mode.
            Menu("menuItem_DrawThree");
            Press(Stack("down_stack").TopCard);
            Assert.Equal(3, Stack("up_stack").Count);
            Menu("menuItem_DrawOne");
            Press(Stack("down_stack").TopCard);
            Assert.Equal(4, Stack("up_stack").Count);
            Assert.Equal("Draw: 1", ((MenuItem)Field("menuItem_QuickDraw1or3")).Text);
            while (!Stack("down_stack").Empty) Press(Stack("down_stack").TopCard);
            Press((Card)Field("down_stack_doily"));
            Assert.Equal(24, Stack("down_stack").Count);
            Assert.True(Stack("down_stack").TopCard.FaceDown);
            Menu("menuItem_DrawThree");
            Assert.Equal("Draw: 3", ((MenuItem)Field("menuItem_QuickDraw1or3")).Text);
        }

        [Fact]
        public void RefusedDropGoesBack()
        {
            // The rules must be on for a drop to be refused.
            if (!(bool)Field("bRulesEnforced")) Menu("menuItem_QuickRules");
            Card card = Play(6).TopCard;
            int x = card.pos_x, y = card.pos_y;
            // Dropped on the empty slot of the top row, between the up stack and the suit stacks.
            Card up = (Card)Field("up_stack_doily");
            // dx and dy move the press point to one slot_width right of up_stack_doily, and the
            // drag keeps the card's own offset from that point.
            int dx = up.pos_x + (int)Field("slot_width") - x, dy = up.pos_y - y;
            Press(card);
            Call("MainForm_MouseMove", form, new MouseEventArgs(MouseButtons.Left, 0, x + card.Width / 2 + dx, y + 5 + dy, 0));
            Release(x + card.Width / 2 + dx, y + 5 + dy);
            // The refused card returns to its old position and stays on top of play stack 6.
            Assert.Equal(x, card.pos_x);
            Assert.Equal(y, card.pos_y);
            Assert.Same(card, Play(6).TopCard);
        }

        [Fact]
        public void RulesOffAllowFreeMovesAndARightClickTurnsACard()
        {
            // With the rules off, a right click on the first face-down card of play stack 6 turns
            // it up.
            if ((bool)Field("bRulesEnforced")) Menu("menuItem_QuickRules");
            Assert.False((bool)Field("bRulesEnforced"));
            Card hidden = (Card)Play(6).TopCard;
            foreach (Card c in Play(6)) if (c.FaceDown) { hidden = c; break; }
            Press(hidden, MouseButtons.Right);
            Assert.False(hidden.FaceDown);

            Card moved = Play(6).TopCard;
            Card target = Play(0).TopCard;
            Press(moved);
            // Also with the rules off, the top card of play stack 6 is dropped on the top card of
            // play stack 0 and stays there.
            int x = target.pos_x + target.Width / 2, y = target.pos_y + 5 + target.Slip;
            Call("MainForm_MouseMove", form, new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
            Release(x, y);
            Assert.Same(moved, Play(0).TopCard);
            // The toggle flips bRulesEnforced back to true.
            Menu("menuItem_QuickRules");
            Assert.True((bool)Field("bRulesEnforced"));
        }

        [Fact]
        public void PeekModeShowsAFaceDownCardUntilRelease()
        {
            // In peek mode, pressing a face-down card sets peeking. The release clears it, and the
            // card stays face down.
            if (!(bool)Field("bPeekMode")) Menu("menuItem_QuickPeekMode");
            Card hidden = null;
            foreach (Card c in Play(6)) if (c.FaceDown) { hidden = c; break; }
            Press(hidden);
            Assert.True((bool)Field("peeking"));
            Release(hidden.pos_x, hidden.pos_y);
            Assert.False((bool)Field("peeking"));
            Assert.True(hidden.FaceDown);
        }

        [Fact]
        public void ViewMenusToggleTheStatusPanelAndFitTheWindow()
        {
            bool shown = ((MenuItem)Field("menuItem_View_status")).Checked;
            Menu("menuItem_View_status");
            Assert.NotEqual(shown, ((MenuItem)Field("menuItem_View_status")).Checked);
            Assert.NotEqual(shown, ((Control)Field("statusBar")).Visible);
            Menu("menuItem_View_status");

            // Fit to window at a 400 by 400 client area leaves seven card widths within 400
            // pixels.
            form.ClientSize = new System.Drawing.Size(400, 400);
            Menu("menuItem_Fit_to_window");
            Assert.True(((Deck)Field("deck")).CardWidth * 7 <= 400);
        }

        [Fact]
        public void AboutShowsTitleAndVersion()
        {
            string text = null;
            // The texts of the About dialog's controls are joined with | into one string, which is
            // searched for the title and the version.
            Answer(f => { foreach (Control c in f.Controls) text += c.Text + "|"; f.Close(); });
            Menu("menuItem_About");
            Assert.Contains("solitaire", text);
            Assert.Contains("Version 1.0.0.0", text);
        }

        [Fact]
        public void ChooseDeckSetsTheBackAndClosingSavesIt()
        {
            string back = Card.BackgroundName;
            // OK without a new choice keeps the current back.
            Answer(f => ((Button)f.Controls["button_OK"]).PerformClick());
            Menu("menuItem_Choose_deck");
            Assert.Equal(back, Card.BackgroundName);

            // PictureBox.OnClick is protected, so it is invoked through reflection to choose back
            // number 2. OK then stores 2 in face_down_card_index.
            Answer(f =>
            {
                ((PictureBox)f.Controls["picture2"]).GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f.Controls["picture2"], new object[] { EventArgs.Empty });
                ((Button)f.Controls["button_OK"]).PerformClick();
            });
            Menu("menuItem_Choose_deck");
            Assert.Equal(2, (int)Field("face_down_card_index"));
            Assert.Equal(Card.BackgroundNames[2], Card.BackgroundName);

            // Cancel leaves index 2 in place.
            Answer(f => ((Button)f.Controls["button_Cancel"]).PerformClick());
            Menu("menuItem_Choose_deck");
            Assert.Equal(2, (int)Field("face_down_card_index"));

            // Exit disposes of the form. A new Settings object then loads FaceDownImage as back
            // number 2.
            Menu("menuItem_Exit");
            Assert.True(form.IsDisposed);
            Settings settings = new Settings();
            settings.Load();
            Assert.Equal(Card.BackgroundNames[2], settings.FaceDownImage);
        }

        [Fact]
        public void AutoAlignAndAutoFinishAreSavedAndReadAtTheNextStart()
        {
            // Both items are flipped and the form closed. A new MainForm must show the flipped
            // states, read from what was saved.
            bool align = ((MenuItem)Field("menuItem_AutoAlign")).Checked;
            bool finish = ((MenuItem)Field("menuItem_AutoFinish")).Checked;
            Menu("menuItem_AutoAlign");
            Menu("menuItem_AutoFinish");
            form.Close();
            form = new MainForm();
            Assert.Equal(!align, ((MenuItem)Field("menuItem_AutoAlign")).Checked);
            Assert.Equal(!finish, ((MenuItem)Field("menuItem_AutoFinish")).Checked);
        }

        // Deals until a play stack's top card passes the test.
        Card DealUntil(Func<Card, bool> wanted)
        {
            // The loop tries at most 100 deals and throws if none puts a wanted card on top of a
            // play stack.
            for (int deal = 0; deal < 100; deal++)
            {
                for (int i = 0; i < 7; i++)
                    if (wanted(Play(i).TopCard)) return Play(i).TopCard;
                Menu("menuItem_Deal");
            }
            throw new Exception("no such deal");
        }

        [Fact]
        public void DoubleClickSendsAnAceToASuitStack()
        {
            // A double click, with clicks set to 2, on an ace at the top of a play stack puts it
            // on top of suit_stack[0].
            Card ace = DealUntil(c => c.Rank == 1);
            Press(ace, MouseButtons.Left, 2);
            Release(ace.pos_x, ace.pos_y);
            Assert.Same(ace, ((Stack[])Field("suit_stack"))[0].TopCard);
        }

        [Fact]
        public void DragWithTheRulesOnPlacesACardOnTheNextHigherOppositeSuit()
        {
            if (!(bool)Field("bRulesEnforced")) Menu("menuItem_QuickRules");
            Card target = null;
            // The test records in target any play-stack top card that is one rank higher and of
            // the opposite suit, and deals until one exists.
            Card moved = DealUntil(c =>
            {
                for (int i = 0; i < 7; i++)
                    if (Card.SuitsOpposite(c, Play(i).TopCard) && Play(i).TopCard.Rank == c.Rank + 1) target = Play(i).TopCard;
                return target != null;
            });
            Press(moved);
            // The card is dropped on the centre of the target card.
            int x = target.pos_x + target.Width / 2, y = target.pos_y + target.Height / 2;
            Call("MainForm_MouseMove", form, new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
            Release(x, y);
            // Whichever play stack now holds the target must have the moved card on top.
            foreach (Stack stack in (Stack[])Field("play_stack"))
                if (stack.Contains(target)) Assert.Same(moved, stack.TopCard);
        }

        [Fact]
        public void AutoFinishPlaysTheWinAndAClickDealsAgain()
        {
            if (!((MenuItem)Field("menuItem_AutoFinish")).Checked) Menu("menuItem_AutoFinish");
            // Emptying the stock and up_stack and turning every card up lets CheckForAutoFinish
            // start auto_finish_timer.
            Stack("down_stack").Clear();
            Stack("up_stack").Clear();
            foreach (Card c in (Deck)Field("deck")) c.FaceDown = false;
            form.Refresh();
            Call("CheckForAutoFinish");
            Assert.True(((Timer)Field("auto_finish_timer")).Enabled);
            // 53 ticks are enough to move all 52 cards to the suit stacks. The win then sets
            // bFinished and starts the finishing animation.
            for (int i = 0; i < 53; i++) Call("auto_finish_timer_Tick", form, EventArgs.Empty);
            int suits = 0;
            foreach (Stack stack in (Stack[])Field("suit_stack")) suits += stack.Count;
            Assert.Equal(52, suits);
            Assert.True((bool)Field("bFinished"));
            Assert.True(((Timer)Field("finished_animation_timer")).Enabled);
            for (int i = 0; i < 5; i++) Call("finished_animation_timer_Tick", form, EventArgs.Empty);

            // After five animation ticks, a click anywhere ends the finished state and deals a new
            // game with 24 cards in down_stack.
            Call("MainForm_MouseDown", form, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.False((bool)Field("bFinished"));
            Assert.Equal(24, Stack("down_stack").Count);
        }

        [Fact]
        public void AutoPlayMakesMovesByItself()
        {
            // board joins the counts of down_stack, up_stack and the seven play stacks. Auto play
            // is ticked at most 400 times, until any count changes.
            Func<string> board = () =>
            {
                string counts = Stack("down_stack").Count + "/" + Stack("up_stack").Count;
                for (int i = 0; i < 7; i++) counts += "/" + Play(i).Count;
                return counts;
            };
            string start = board();
            Menu("menuItem_AutoPlay");
            Assert.True(((Timer)Field("auto_play2_timer")).Enabled);
            for (int i = 0; i < 400 && board() == start; i++) Call("auto_play2_timer_Tick", form, EventArgs.Empty);
            Assert.NotEqual(start, board());
        }

        [Fact]
        public void AutoPlayThatWinsKeepsTheWonScoreAndStopsTheClock()
        {
            // Every card is laid face up on the suit stacks, aces first, except the king of
            // hearts, which goes to play stack 0. That leaves one winning move.
            Stack[] suits = (Stack[])Field("suit_stack");
            Stack("down_stack").Clear();
            Stack("up_stack").Clear();
            for (int i = 0; i < 7; i++) Play(i).Clear();
            foreach (Stack stack in suits) stack.Clear();
            for (int rank = 1; rank <= 13; rank++)
                foreach (Card c in (Deck)Field("deck"))
                {
                    if (c.Rank != rank) continue;
                    c.FaceDown = false;
                    if (rank == 13 && c is Heart) { Play(0).Add(c); continue; }
                    // An ace goes to the first empty suit stack, and a higher rank to the stack
                    // whose top card matches its suit. Each stack is built from ace upward.
                    Array.Find(suits, s => rank == 1 ? s.Empty : Card.SuitsMatch(s.TopCard, c)).Add(c);
                }
            // The score clock starts, and just over a second passes before the win.
            GameScore score = (GameScore)Field("game_score");
            score.Start();
            System.Threading.Thread.Sleep(1100);
            Menu("menuItem_AutoPlay");
            for (int i = 0; i < 50 && !(bool)Field("bFinished"); i++) Call("auto_play2_timer_Tick", form, EventArgs.Empty);
            // The win stops game_timer, and the status panel shows score: followed by the score
            // the win left.
            Assert.True((bool)Field("bFinished"));
            Assert.False(((Timer)Field("game_timer")).Enabled);
            Assert.Equal("score: " + score.Score, ((StatusBarPanel)Field("statusBarPanel_Score")).Text);

            // Choosing AutoPlay after the finish deals a new game with 24 cards in down_stack.
            Menu("menuItem_AutoPlay");
            Assert.Equal(24, Stack("down_stack").Count);
        }
    }
}
