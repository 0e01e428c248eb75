/*
 * Runs a Klondike-style solitaire table. A dictionary of named stacks holds the waste stack, four
 * foundation piles and seven tableau columns, and a separate list holds the draw deck. Each frame,
 * Update reads mouse and keys, finds the hovered card, and then starts a drag, flips a top card,
 * shift-moves to the first legal stack, or draws from the deck, with CheckCanPlace deciding every
 * placement. All state changes go through PerformAction, which applies an Action object to the
 * table and records it in a linear undo/redo history. After moves the view zoom is recomputed and
 * the win checks run, and auto-win then moves one card per Update.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;

using System.Drawing;

using QuickFont;
#endregion

namespace Solitaire
{
    class PlayTable
    {
        #region Class Constants
        /// <summary>
        /// Gap between cards and between cards and the table edge.
        /// </summary>
        static int SPACING = 10;
        public static float CSIZEX = 73, CSIZEY = 109.5f;
        /// <summary>
        /// Right edge used to right-align the four piles, e.g. pile1 x = 591 - (73 + 10) * 4 = 259.
        /// </summary>
        static int SCREENX = 591;
        /// <summary>
        /// A drop counts only if the dragged card lies within this distance of a stack's next-card
        /// slot.
        /// </summary>
        static int DROPRADIUS = 60;
        #endregion

        #region Class Properties
        /// <summary>
        /// Returns a placeholder card of type None instead of null when nothing is hovered, so
        /// callers can read its fields without a check.
        /// </summary>
        public Card HoverCard
        {
            get
            {
                if (hovIndex != -1 && hovStack != "")
                    return stacks[hovStack].cards[hovIndex];
                return new Card(CardSuit.Clubs, CardType.None, true);
            }
        }
        #endregion

        #region Class Members
        public List<Card> deckDraw;
        public RectangleF deckDrawRec;

        /// <summary>
        /// Keys are "deckStack", "pile1".."pile4" and "play1".."play7"; CheckWin, CheckCanWin and
        /// MoveOneForAutoWin pick stacks by the first four letters of the key, and the drop loop in
        /// Update walks the first 12 entries, which is all the stacks added in the constructor.
        /// </summary>
        public Dictionary<string, Stack> stacks;

        public View view;

        /// <summary>
        /// Both flags are only ever set to true here; Setup is what clears them.
        /// </summary>
        public bool GameWon, CanWin;
        public bool isAutoWinning = false;
        #endregion

        #region Class Variables
        /// <summary>
        /// Toggled by X; lets CheckViewZoom go up to a zoom of 2 instead of 1.
        /// </summary>
        bool ZoomedIn;

        ///Holding Variables
        Vector2 movOffset;
        /// <summary>
        /// Index in movStack of the grabbed card, -1 when no drag is active.
        /// </summary>
        int movIndex;
        string movStack;
        bool isMovingCard;
        Vector2 movPos;

        /// <summary>
        /// Empty string together with hovIndex -1 means the mouse is over no card.
        /// </summary>
        string hovStack;
        int hovIndex;
        Vector2 hovOffset;

        ///History
        List<Action> history;
        /// <summary>
        /// Number of history entries currently applied; entries at or past this index can be
        /// redone.
        /// </summary>
        int currentHisPos;
        #endregion

        #region Constructor
        /// <summary>
        /// Lays out every stack from the size constants, e.g. play3 sits at x = (73 + 10) * 2 + 10
        /// = 176, y = 10 * 2 + 109.5 = 129.5, just below the top row.
        /// </summary>
        public PlayTable(ref View view)
        {
            this.view = view;
            ZoomedIn = false;
            stacks = new Dictionary<string, Stack>();
            // The waste stack sits right of the deck rectangle; its Right type makes only its last
            // card hit-testable in CheckStack.
            stacks.Add("deckStack", new Stack(new Vector2(SPACING*2 + CSIZEX, SPACING), StackType.Right));
            deckDrawRec = new RectangleF(SPACING, SPACING, CSIZEX, CSIZEY);

            stacks.Add("pile1", new Stack(new Vector2(SCREENX - (CSIZEX + SPACING) * 4, SPACING), StackType.Ortho));
            stacks.Add("pile2", new Stack(new Vector2(SCREENX - (CSIZEX + SPACING) * 3, SPACING), StackType.Ortho));
            stacks.Add("pile3", new Stack(new Vector2(SCREENX - (CSIZEX + SPACING) * 2, SPACING), StackType.Ortho));
            stacks.Add("pile4", new Stack(new Vector2(SCREENX - (CSIZEX + SPACING) * 1, SPACING), StackType.Ortho));

            stacks.Add("play1", new Stack(new Vector2((CSIZEX + SPACING) * 0 + SPACING, SPACING*2 + CSIZEY), StackType.Down));
            stacks.Add("play2", new Stack(new Vector2((CSIZEX + SPACING) * 1 + SPACING, SPACING*2 + CSIZEY), StackType.Down));
            stacks.Add("play3", new Stack(new Vector2((CSIZEX + SPACING) * 2 + SPACING, SPACING*2 + CSIZEY), StackType.Down));
            stacks.Add("play4", new Stack(new Vector2((CSIZEX + SPACING) * 3 + SPACING, SPACING*2 + CSIZEY), StackType.Down));
            stacks.Add("play5", new Stack(new Vector2((CSIZEX + SPACING) * 4 + SPACING, SPACING*2 + CSIZEY), StackType.Down));
            stacks.Add("play6", new Stack(new Vector2((CSIZEX + SPACING) * 5 + SPACING, SPACING*2 + CSIZEY), StackType.Down));
            stacks.Add("play7", new Stack(new Vector2((CSIZEX + SPACING) * 6 + SPACING, SPACING*2 + CSIZEY), StackType.Down));

            Setup();
        }

        /// <summary>
        /// Also used to start a new game; the history is reset so undo cannot cross into the
        /// previous deal.
        /// </summary>
        public void Setup()
        {
            ClearCards();
            deckDraw = new List<Card>();
            FillStacks();
            GameWon = false;
            CanWin = false;
            isAutoWinning = false;

            history = new List<Action>();
            currentHisPos = 0;
        }

        public void ClearCards()
        {
            for (int i=0; i<stacks.Count; i++)
                stacks.ElementAt(i).Value.Clear();
            deckDraw = new List<Card>();
        }

        ///Used to create a full random stack
        void FillStacks()
        {
            Card[] fullStack = new Card[52];
            List<int> pos = new List<int>();
            for (int i = 0; i < 52; i++)
                pos.Add(i);

            for (int i=0; i<4; i++)
            {
                for (int j = 1; j <= 13; j++)
                {
                    // Next's upper bound is exclusive, so ran is always a valid index into the
                    // shrinking free-slot list.
                    int ran = My.rand.Next(0, pos.Count);
                    fullStack[pos[ran]] = new Card((CardSuit)i, (CardType)j, false);
                    pos.RemoveAt(ran);
                }
            }
            
            ///Now to stuff it all into the stacks
            for (int i=0; i<52; i++)
            {
                if (0 <= i && i <= 0)
                    stacks["play1"].AddCard(fullStack[i], i == 0);
                else if (1 <= i && i <= 2)
                    stacks["play2"].AddCard(fullStack[i], i == 2);
                else if (3 <= i && i <= 5)
                    stacks["play3"].AddCard(fullStack[i], i == 5);
                else if (6 <= i && i <= 9)
                    stacks["play4"].AddCard(fullStack[i], i == 9);
                else if (10 <= i && i <= 14)
                    stacks["play5"].AddCard(fullStack[i], i == 14);
                else if (15 <= i && i <= 20)
                    stacks["play6"].AddCard(fullStack[i], i == 20);
                else if (21 <= i && i <= 27)
                    stacks["play7"].AddCard(fullStack[i], i == 27);
                else
                    deckDraw.Add(fullStack[i]);
            }
        }

        /// <summary>
        /// Builds a near-solved layout: descending runs from 13 to 1 for three suits, spades in
        /// play4 except the spade king, which goes alone to play5.
        /// </summary>
        public void TestStack()
        {
            ClearCards();
            for (int i = 13; i >= 1; i--)
            {
                stacks["play1"].AddCard(new Card(CardSuit.Clubs, (CardType)i, true));
                stacks["play2"].AddCard(new Card(CardSuit.Diamands, (CardType)i, true));
                stacks["play3"].AddCard(new Card(CardSuit.Hearts, (CardType)i, true));
                if (i == 13)
                    stacks["play5"].AddCard(new Card(CardSuit.Spades, (CardType)i, true), false);
                else
                    stacks["play4"].AddCard(new Card(CardSuit.Spades, (CardType)i, true));
            }
            // The long columns change the lowest card, so the zoom must be refit.
            CheckViewZoom();
        }
        #endregion

        #region Update Methods
        /// <summary>
        /// Input is handled in a fixed order: hover, highlight, click, drag, release, deck click,
        /// then keys. While auto-winning, input is ignored and one card moves per call until none
        /// can.
        /// </summary>
        public void Update()
        {
            if (!isAutoWinning)
            {
                // Hover is rebuilt every frame; the first stack whose CheckStack hits wins.
                hovIndex = -1;
                hovOffset = Vector2.Zero;
                hovStack = "";
                for (int i = 0; i < stacks.Count; i++)
                {
                    CheckStack(view.MousePos, stacks.ElementAt(i).Key, out hovIndex, out hovOffset);
                    if (hovIndex != -1)
                    {
                        hovStack = stacks.ElementAt(i).Key;
                        break;
                    }
                }

                ///Highlight Stuff
                for (int i = 0; i < stacks.Count; i++)
                {
                    for (int j = 0; j < stacks.ElementAt(i).Value.NumCards; j++)
                    {
                        stacks.ElementAt(i).Value.cards[j].isHighlighted = false;
                    }
                }
                if (hovStack != "" && hovIndex != -1)
                {
                    for (int i = hovIndex; i < stacks[hovStack].NumCards; i++)
                    {
                        stacks[hovStack].cards[i].isHighlighted = true;
                    }
                }

                if (My.MousePress(true))
                {
                    //Shift Clicked
                    if (My.KeyDown(Key.ShiftLeft))
                    {
                        // Shift-click sends the hovered face-up card (and the cards above it) to
                        // the first stack, other than its own and the waste stack, that accepts
                        // it.
                        if (hovIndex != -1 && hovStack != "" && !HoverCard.isFlipped)
                        {
                            for (int i = 0; i < stacks.Count; i++)
                            {
                                if (stacks.ElementAt(i).Key == hovStack)
                                    continue;
                                if (stacks.ElementAt(i).Value.Type == StackType.Right)
                                    continue;

                                if (CheckCanPlace(stacks.ElementAt(i).Key, hovStack, hovIndex))
                                {
                                    MoveCard(hovStack, stacks.ElementAt(i).Key, hovIndex);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A face-up card starts a drag; a face-down card can be flipped only if it
                        // is the top card; anything else cancels the drag.
                        if (hovIndex != -1 && !stacks[hovStack].cards[hovIndex].isFlipped)
                            StartMovingCard(hovStack, hovIndex, hovOffset);
                        else if (hovIndex != -1 && stacks[hovStack].cards[hovIndex].isFlipped && hovIndex == stacks[hovStack].NumCards - 1)
                            FlipCard(hovStack);
                        else
                            isMovingCard = false;
                    }                    
                }

                if (My.MouseDown(true) && isMovingCard)
                {
                    UpdateMovingCard();
                }

                // On release, each stack's next-card slot is compared with the dragged position,
                // e.g. a slot at (10,139.5) and a card at (40,170) are about 42.8 apart, within
                // 60, so the drop is taken if CheckCanPlace agrees.
                if (My.MouseRelease(true) && isMovingCard)
                {
                    bool foundPlace = false;
                    for (int i = 0; i < 12; i++)
                    {
                        string key = stacks.ElementAt(i).Key;
                        movPos = view.MousePos - movOffset;
                        Vector2 testPoint = stacks[key].GetPosForCard(stacks[key].NumCards);
                        if (Calc.Distance(testPoint, movPos) <= DROPRADIUS && CheckCanPlace(key, movStack, movIndex))
                        {
                            // The drag flags live on the card object and must be cleared before
                            // MoveCard, because afterwards movStack and movIndex no longer point
                            // at it.
                            stacks[movStack].cards[movIndex].isBeingMoved = false;
                            stacks[movStack].cards[movIndex].movingPosition = Vector2.Zero;
                            MoveCard(movStack, key, movIndex);
                            foundPlace = true;
                            EndMovingCard();
                            break;
                        }
                    }
                    if (!foundPlace)
                    {
                        stacks[movStack].cards[movIndex].isBeingMoved = false;
                        stacks[movStack].cards[movIndex].movingPosition = Vector2.Zero;
                        EndMovingCard();
                    }
                }

                // Clicking the deck draws a card, or, when the deck is empty, restacks the waste
                // into it; both go through the history.
                if (deckDrawRec.Contains(view.MousePoint) && My.MousePress(true))
                {
                    if (deckDraw.Count > 0)
                        DrawCard();
                    else
                        RestackDeck();
                }

                // U undoes and Ctrl+U redoes; Ctrl+Z and Ctrl+Shift+Z below do the same.
                if (My.KeyPress(Key.U))
                {
                    if (My.KeyDown(Key.ControlLeft))
                        RedoAction();
                    else
                        UndoAction();
                }
                if (My.KeyPress(Key.Z) && My.KeyDown(Key.ControlLeft))
                {
                    if (My.KeyDown(Key.ShiftLeft))
                        RedoAction();
                    else
                        UndoAction();
                }
                if (My.KeyPress(Key.E) && CanWin && !isAutoWinning)
                {
                    isAutoWinning = true;
                }
                if (My.KeyPress(Key.X))
                {
                    ZoomedIn = !ZoomedIn;
                    CheckViewZoom();
                }
            }
            else
            {
                // When no card can move, the game is marked won without checking the piles.
                if (!MoveOneForAutoWin())
                {
                    isAutoWinning = false;
                    GameWon = true;
                }
            }
        }
        #endregion

        #region Card Handling Methods

        /// <summary>
        /// Keeps the grab offset so the card stays at the same spot under the cursor while dragged.
        /// </summary>
        public void StartMovingCard(string stack, int index, Vector2 offset)
        {
            movStack = stack;
            movOffset = offset;
            isMovingCard = true;
            movIndex = index;
            stacks[stack].cards[index].isBeingMoved = true;
        }

        public void UpdateMovingCard()
        {
            if (isMovingCard && movStack != "" && movIndex != -1)
            {
                movPos = view.MousePos - movOffset;
                stacks[movStack].cards[movIndex].movingPosition = movPos;
            }
        }

        /// <summary>
        /// Leaves movStack null, while hover uses an empty string for "none".
        /// </summary>
        public void EndMovingCard()
        {
            movIndex = -1;
            movOffset = Vector2.Zero;
            movPos = Vector2.Zero;
            isMovingCard = false;
            movStack = null;
        }

        ///Used to check if card can be plced ontop of a certain stack
        public bool CheckCanPlace(string newStack, string oldStack, int oldIndex)
        {
            if (stacks[newStack].Type == StackType.Down)
            {
                if (stacks[newStack].NumCards == 0)
                {
                    if (stacks[oldStack].cards[oldIndex].Type == CardType.King)
                        return true;
                    return false;
                }
                else
                {
                    Card movingCard = stacks[oldStack].cards[oldIndex];
                    Card landingCard = stacks[newStack].LastCard;
                    if ((movingCard.SuitColor == Color.Red && landingCard.SuitColor == Color.Black) ||
                    (movingCard.SuitColor == Color.Black && landingCard.SuitColor == Color.Red))
                    {
                        if ((int)movingCard.Type == (int)landingCard.Type - 1)
                            return true;
                    }
                }
            }
            else if (stacks[newStack].Type == StackType.Ortho)
            {
                if (oldIndex == stacks[oldStack].NumCards - 1)
                {
                    if (stacks[newStack].NumCards == 0 && stacks[oldStack].cards[oldIndex].Type == CardType.Ace)
                        return true;
                    if (stacks[newStack].NumCards > 0 && (int)stacks[newStack].LastCard.Type == (int)stacks[oldStack].cards[oldIndex].Type - 1
                        && stacks[newStack].LastCard.Suit == stacks[oldStack].cards[oldIndex].Suit)
                        return true;
                }
            }
            return false;
        }

        ///Checks in a stack to see if the point is ontop of any of the cards
        public void CheckStack(Vector2 pos, string stack, out int foundIndex, out Vector2 offset)
        {
            // Scans from the top card down, so the topmost of overlapping cards is hit; offset is
            // cursor minus card corner, e.g. cursor (50,150) over a card at (10,139.5) gives
            // (40,10.5).
            for (int i = stacks[stack].NumCards - 1; i >= 0; i--)
            {
                if (i < stacks[stack].NumCards - 1 && stacks[stack].Type == StackType.Right)
                    break;
                RectangleF testRec = stacks[stack].GetRecForCard(i);
                if (testRec.Contains(pos.X, pos.Y))
                {
                    foundIndex = i;
                    offset = new Vector2(pos.X - testRec.X, pos.Y - testRec.Y);
                    return;
                }
            }
            foundIndex = -1;
            offset = Vector2.Zero;
        }
        #endregion

        #region History Actions
        ///Used to make things simpler to read
        public void MoveCard(string fromStack, string toStack, int index1 = -1, int index2 = -1)
        {
            // An empty source is logged and ignored, so no action is recorded.
            if (stacks[fromStack].NumCards == 0)
            {
                Console.WriteLine("Tried to move from a empty stack");
                return;
            }
            // Defaults: move from the source's top card and append at the end of the target.
            Action curr = new ActionMoveNorm(fromStack, toStack, index1 == -1 ? stacks[fromStack].NumCards - 1 : index1, index2 == -1 ? stacks[toStack].NumCards : index2);
            PerformAction(curr);
            CheckViewZoom();
            CheckWin();
            CheckCanWin();
        }

        /// <summary>
        /// Index -1 means the stack's top card.
        /// </summary>
        public void FlipCard(string stack, int index = -1)
        {
            if (index == -1)
                PerformAction(new ActionFlipCard(stack, stacks[stack].NumCards - 1));
            else
                PerformAction(new ActionFlipCard(stack, index));
            CheckCanWin();
        }

        public void DrawCard()
        {
            PerformAction(new ActionDrawCard());
        }

        public void RestackDeck()
        {
            PerformAction(new ActionStackDeck());
        }
        #endregion

        ///Checks to see if view needs to be zoomed/scrolled
        public void CheckViewZoom()
        {
            float biggestY = 0f;
            for (int i=0; i<stacks.Count; i++)
            {
                float bottom = stacks.ElementAt(i).Value.lastCardRec.Bottom;
                if (bottom > biggestY)
                    biggestY = bottom;
            }
            biggestY += SPACING * 3;
            biggestY -= view.position.Y;
            biggestY += view.SizeWorld.Y / 2;

            double totalZoom = Math.Min(ZoomedIn ? 2 : 1, view.SizeScreen.Height / 2f / (biggestY - view.SizeWorld.Y / 2));
            view.SetZoom(totalZoom);
            view.zoom = Math.Round(view.zoom, 2);
        }

        
        ///Checks to see if the game is won yet
        public void CheckWin()
        {
            bool foundWin = true;
            for (int i=0; i<stacks.Count; i++)
            {
                //Makes the checks for the sub piles
                if (stacks.ElementAt(i).Key.Substring(0, 4).ToLower() == "pile")
                {
                    if (stacks.ElementAt(i).Value.NumCards < 13)
                    {
                        foundWin = false;
                        break;
                    }
                    for (int j=1; j<13; j++)
                    {
                        if ((int)stacks.ElementAt(i).Value.cards[j - 1].Type != j)
                        {
                            foundWin = false;
                            break;
                        }
                    }
                }
            }
            if (foundWin)
                GameWon = true;
        }
        /// <summary>
        /// Possible only once the waste and draw deck are empty and no tableau card is still
        /// face-down; it never resets CanWin to false.
        /// </summary>
        public void CheckCanWin()
        {
            if (stacks["deckStack"].NumCards == 0 && deckDraw.Count == 0)
            {
                bool foundNeed = false;
                for (int i=0; i<stacks.Count; i++)
                {
                    if (stacks.ElementAt(i).Key.Substring(0,4).ToLower() == "play")
                    {
                        for (int j=0; j<stacks.ElementAt(i).Value.NumCards; j++)
                        {
                            if (stacks.ElementAt(i).Value.cards[j].isFlipped)
                            {
                                foundNeed = true;
                                break;
                            }
                        }
                        if (foundNeed)
                            break;
                    }
                }
                if (!foundNeed)
                    CanWin = true;
            }
        }

        //Move a card towards the pile if it can on aach update
        public bool MoveOneForAutoWin()
        {
            bool moved = false;
            for (int i=0; i<stacks.Count; i++)
            {
                if (stacks.ElementAt(i).Key.Substring(0, 4).ToLower() == "play")
                {
                    if (stacks.ElementAt(i).Value.NumCards > 0)
                    {
                        if (CheckCanPlace("pile1", stacks.ElementAt(i).Key, stacks.ElementAt(i).Value.NumCards - 1))
                        {
                            MoveCard(stacks.ElementAt(i).Key, "pile1");
                            moved = true;
                            break;
                        }
                        if (CheckCanPlace("pile2", stacks.ElementAt(i).Key, stacks.ElementAt(i).Value.NumCards - 1))
                        {
                            MoveCard(stacks.ElementAt(i).Key, "pile2");
                            moved = true;
                            break;
                        }
                        if (CheckCanPlace("pile3", stacks.ElementAt(i).Key, stacks.ElementAt(i).Value.NumCards - 1))
                        {
                            MoveCard(stacks.ElementAt(i).Key, "pile3");
                            moved = true;
                            break;
                        }
                        if (CheckCanPlace("pile4", stacks.ElementAt(i).Key, stacks.ElementAt(i).Value.NumCards - 1))
                        {
                            MoveCard(stacks.ElementAt(i).Key, "pile4");
                            moved = true;
                            break;
                        }
                    }
                }
            }
            return moved;
        }
        #region History Handling
        public void UndoAction()
        {
            if (currentHisPos > 0)
            {
                currentHisPos--;
                // this cannot be passed by ref inside a class, so a local copy is passed instead.
                PlayTable table = this;
                history[currentHisPos].Undo(ref table);
            }
        }

        public void RedoAction()
        {
            if (currentHisPos < history.Count)
            {
                PlayTable table = this;
                history[currentHisPos].Perform(ref table);
                currentHisPos++;
            }
        }

        /// <summary>
        /// Applies the action first, then drops any redo entries past the current position and
        /// appends, e.g. with 5 entries and position 3 the last two are removed and the new action
        /// becomes entry 4.
        /// </summary>
        public void PerformAction(Action action)
        {
            PlayTable table = this;
            action.Perform(ref table);
            while (currentHisPos < history.Count)
            {
                history.RemoveAt(history.Count - 1);
            }
            history.Add(action);
            currentHisPos++;
        }
        #endregion

        //Draws all the stacks
        public void Draw()
        {
            for (int i=0; i<stacks.Count; i++)
            {
                KeyValuePair<string, Stack> stack = stacks.ElementAt(i);
                stack.Value.DrawStack();
            }

            //Draw Deck
            if (deckDraw.Count > 0)
            {
                // The deck is shown as one placeholder card scaled to deckDrawRec, highlighted
                // while the mouse is over it.
                Card myCard = new Card(CardSuit.Clubs, CardType.None, false);
                myCard.isHighlighted = deckDrawRec.Contains(view.MousePos.X, view.MousePos.Y);
                myCard.Draw(new Vector2(deckDrawRec.X, deckDrawRec.Y), new Vector2(deckDrawRec.Width / Card.Size.X, deckDrawRec.Height / Card.Size.Y));
            }
            else
            {
                // An empty deck is drawn as a black outline of four bars, each 2 units thick.
                float width = 2;
                Spritebatch.DrawRectangle(new RectangleF(deckDrawRec.X, deckDrawRec.Y, deckDrawRec.Width, width), Color.Black);
                Spritebatch.DrawRectangle(new RectangleF(deckDrawRec.X, deckDrawRec.Y, width, deckDrawRec.Height), Color.Black);
                Spritebatch.DrawRectangle(new RectangleF(deckDrawRec.X, deckDrawRec.Bottom - width, deckDrawRec.Width, width), Color.Black);
                Spritebatch.DrawRectangle(new RectangleF(deckDrawRec.Right - width, deckDrawRec.Y, width, deckDrawRec.Height), Color.Black);
            }
            for (int i = 0; i < stacks.Count; i++)
            {
                stacks.ElementAt(i).Value.DrawMovingCards();
            }
        }

        /// <summary>
        /// The zoom depends on the screen height, so it is refit after a resize.
        /// </summary>
        public void ResizeScreen()
        {
            CheckViewZoom();
        }
    }
}
