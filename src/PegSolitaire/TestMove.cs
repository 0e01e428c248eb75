/*
 * Solves peg solitaire by a depth-first search that tries jumps on one shared static board and
 * undoes them on the way back. Analyze lists the legal jumps on the current board as child
 * SolitaireMove nodes, and GoDeeper applies each untried child, analyses again, recurses, and
 * undoes the jump when its branch is done. Init must set up the board before Run is called. Reset
 * clears the search lists but leaves the board alone. Path holds the jumps currently applied, and
 * Best keeps a copy of the longest Path seen.
 */
using System;

namespace Solitaire {
  /// <summary>
  /// One node of the search tree, a jump from From over the middle cell to To, with child nodes
  /// filled in once the jump has been made.
  /// </summary>
  public class SolitaireMove {
    // Data members
    private Int32 _id = 0, _parent = 0;
    private System.Drawing.Point _from = new System.Drawing.Point(), _to = new System.Drawing.Point();
    private SolitaireClass.Direction _movedirection = SolitaireClass.Direction.Up;
    /// <summary>
    /// GoDeeper sets this before analysing the move's children, so a node already marked is only
    /// logged and never applied again.
    /// </summary>
    private bool _used = false;
    // Properties
    public Int32 Id { get { return _id; } }
    public Int32 Parent { get { return _parent; } }
    public System.Drawing.Point From { get { return _from; } }
    public System.Drawing.Point To { get { return _to; } }
    public SolitaireClass.Direction MoveDirection { get { return _movedirection; } }
    public bool Used {
      set { _used = value; }
      get { return _used; }
    }
    // Construct
    public SolitaireMove() { }
    /// <summary>
    /// Id comes from the solver's running movecount, so ids are unique across a whole run; par is
    /// the id of the node whose board produced this move, or -1 for the first level.
    /// </summary>
    public SolitaireMove(Int32 id, Int32 par, System.Drawing.Point fr, System.Drawing.Point to, SolitaireClass.Direction dir) {
      _id = id; _parent = par; _from = fr; _to = to; _movedirection = dir; _used = false;
    }
    // String conversion
    public override String ToString() {
      String result;
      result = _id.ToString() + ": (" + _from.X.ToString() + "," + _from.Y.ToString() + ") -> (" + _to.X.ToString() + "," + _to.Y.ToString() + ")";
      result += " " + _movedirection.ToString();
      return result;
    }
    // Reverse
    public String Reverse() {
      String result;
      // Same text with the endpoints swapped; it only feeds the history log when a jump is undone.
      result = _id.ToString() + ": (" + _to.X.ToString() + "," + _to.Y.ToString() + ") -> (" + _from.X.ToString() + "," + _from.Y.ToString() + ")";
      result += " REVERSE ";
      return result;
    }
    // Children
    private System.Collections.Generic.List<SolitaireMove> _moves = new System.Collections.Generic.List<SolitaireMove>();
    /// <summary>
    /// Replaced by Analyze's result after this move is applied; it stays empty for moves never
    /// explored.
    /// </summary>
    public System.Collections.Generic.List<SolitaireMove> Moves { get { return _moves; } set { _moves = value; } }
  }
  /// <summary>
  /// All state is static, so only one search can run at a time, and the UI sees progress only
  /// through the two callbacks.
  /// </summary>
  public class SolitaireClass {
    // Cell States
    public enum Cell : int { Void = -1, Empty = 0, Full = 1 };
    // Directions
    public enum Direction : int { Up = 0, Down, Left, Right };
    // External IF
    public delegate void ReportHistory(String str);
    /// <summary>
    /// Each use is null-checked, so history logging is off until OnCurrent sets a handler.
    /// </summary>
    private static ReportHistory _history = null;

    public static void OnCurrent(ReportHistory cur) { _history = cur; }
    public delegate void ReportCount(Int32 count);
    private static ReportCount _count = null;

    public static void OnCount(ReportCount cnt) { _count = cnt; }
    // My Solitaire Board
    public static Cell[,] Board;
    // Game state
    public static Int32 movecount = 0;
    /// <summary>
    /// Moves collects every generated node in order. PerformedMoves logs each applied id and stores
    /// the negated id on undo, so 5 then -5 means jump 5 was made and taken back.
    /// </summary>
    public static System.Collections.Generic.List<SolitaireMove> Moves = new System.Collections.Generic.List<SolitaireMove>();
    public static System.Collections.Generic.List<Int32> Path = new System.Collections.Generic.List<Int32>();
    public static System.Collections.Generic.List<String> History = new System.Collections.Generic.List<String>();
    public static System.Collections.Generic.List<Int32> PerformedMoves = new System.Collections.Generic.List<Int32>();
    /// <summary>
    /// Level is the current search depth, which equals the number of pegs removed from the starting
    /// board.
    /// </summary>
    public static Int16 Level = 0;
    public static System.Collections.Generic.List<Int32> Best = new System.Collections.Generic.List<Int32>();
    public static Int16 BestLevel = 0;

    // Initializer
    public static void Init() {
      // The first index works as the row and is stored as Point.X. Voiding the four 2x2 corners
      // leaves a 33-hole cross, and emptying the centre gives 32 pegs.
      Board = new Cell[7, 7];
      for (int i = 0; i <= 6; i++)
        for (int j = 0; j <= 6; j++)
          Board[i, j] = Cell.Full;
      // Now overwrite void areas
      Board[0, 0] = Cell.Void;
      Board[0, 1] = Cell.Void;
      Board[0, 5] = Cell.Void;
      Board[0, 6] = Cell.Void;
      Board[1, 0] = Cell.Void;
      Board[1, 1] = Cell.Void;
      Board[1, 5] = Cell.Void;
      Board[1, 6] = Cell.Void;
      Board[5, 0] = Cell.Void;
      Board[5, 1] = Cell.Void;
      Board[5, 5] = Cell.Void;
      Board[5, 6] = Cell.Void;
      Board[6, 0] = Cell.Void;
      Board[6, 1] = Cell.Void;
      Board[6, 5] = Cell.Void;
      Board[6, 6] = Cell.Void;
      Board[3, 3] = Cell.Empty;
    }
    // Reset
    public static void Reset() {
      // Board and _maxcount are not touched here, so Init is still needed before a fresh search.
      movecount = 0;
      Moves = new System.Collections.Generic.List<SolitaireMove>();
      Path = new System.Collections.Generic.List<Int32>();
      History = new System.Collections.Generic.List<String>();
      PerformedMoves = new System.Collections.Generic.List<Int32>();
      Level = 0;
      Best = new System.Collections.Generic.List<Int32>();
      BestLevel = 0;
    }

    // Analyze for current node
    static int _maxcount = 5000000;
    /// <summary>
    /// Each found jump takes the current movecount as its id before the counter is bumped. On the
    /// Init board the scan finds four jumps: (1,3) Down as id 0, (3,1) Right as id 1, (3,5) Left as
    /// id 2 and (5,3) Up as id 3.
    /// </summary>
    private static System.Collections.Generic.List<SolitaireMove> Analyze(Int32 parent) {
      System.Collections.Generic.List<SolitaireMove> result = new System.Collections.Generic.List<SolitaireMove>();
      // Locate all 'Full' cells which can be tested
      for (int i = 0; i <= 6; i++)
        for (int j = 0; j <= 6; j++)
          if (Board[i, j] == Cell.Full) {
            // Test 4 directions for possibility
            if (i >= 2)
              if (Board[(i - 1), j] == Cell.Full && Board[(i - 2), j] == Cell.Empty) {
                // The i >= 2 test keeps i - 2 inside the array, and i <= 4 does the same for i + 2
                // below. Decreasing i is named Up.
                result.Add(new SolitaireMove(movecount, parent, new System.Drawing.Point(i, j), new System.Drawing.Point(i - 2, j), Direction.Up));
                movecount++;
              }
            if (i <= 4)
              if (Board[i + 1, j] == Cell.Full && Board[i + 2, j] == Cell.Empty) {
                result.Add(new SolitaireMove(movecount, parent, new System.Drawing.Point(i, j), new System.Drawing.Point(i + 2, j), Direction.Down));
                movecount++;
              }
            if (j <= 4)
              if (Board[i, j + 1] == Cell.Full && Board[i, j + 2] == Cell.Empty) {
                result.Add(new SolitaireMove(movecount, parent, new System.Drawing.Point(i, j), new System.Drawing.Point(i, j + 2), Direction.Right));
                movecount++;
              }
            if (j >= 2)
              if (Board[i, j - 1] == Cell.Full && Board[i, j - 2] == Cell.Empty) {
                result.Add(new SolitaireMove(movecount, parent, new System.Drawing.Point(i, j), new System.Drawing.Point(i, j - 2), Direction.Left));
                movecount++;
              }
          }
      if (_history != null)
        _history("To Parent " + parent.ToString() + " - added " + result.Count.ToString() + " nodes");
      // Add all to move list
      System.String list = "    ";
      foreach (SolitaireMove sm in result) {
        list += sm.Id.ToString() + ": (" + sm.From.X.ToString() + "," + sm.From.Y.ToString() + ") -> (" + sm.To.X.ToString() + "," + sm.To.Y.ToString() + "), ";
      }
      // Substring drops the trailing ", ". With no moves the string is four spaces, so this logs
      // two spaces and does not throw.
      if (_history != null) _history(list.Substring(0, list.Length - 2));
      // Reports the total number of moves generated so far, not the size of this batch.
      if (_count != null)_count(movecount);
      return result;
    }
    
    // Make a move
    public static void DoMove(SolitaireMove sm) {
      // The move is not checked here. It relies on Analyze having found a full middle cell and an
      // empty target, and the middle cell is found one step from From in MoveDirection.
      Board[sm.From.X, sm.From.Y] = Cell.Empty;
      Board[sm.To.X, sm.To.Y] = Cell.Full;
      switch (sm.MoveDirection) {
        case Direction.Up: Board[sm.From.X - 1, sm.From.Y] = Cell.Empty; break;
        case Direction.Down: Board[sm.From.X + 1, sm.From.Y] = Cell.Empty; break;
        case Direction.Left: Board[sm.From.X, sm.From.Y - 1] = Cell.Empty; break;
        case Direction.Right: Board[sm.From.X, sm.From.Y + 1] = Cell.Empty; break;
      }
      if (_history != null) _history("For Parent: " + sm.Parent.ToString() + " - Did move " + sm.ToString());
    }

    // Undo a move
    private static void UnDoMove(SolitaireMove sm) {
      // Exact inverse of DoMove: the peg goes back to From and the jumped peg is restored.
      Board[sm.From.X, sm.From.Y] = Cell.Full;
      Board[sm.To.X, sm.To.Y] = Cell.Empty;
      switch (sm.MoveDirection) {
        case Direction.Up: Board[sm.From.X - 1, sm.From.Y] = Cell.Full; break;
        case Direction.Down: Board[sm.From.X + 1, sm.From.Y] = Cell.Full; break;
        case Direction.Left: Board[sm.From.X, sm.From.Y - 1] = Cell.Full; break;
        case Direction.Right: Board[sm.From.X, sm.From.Y + 1] = Cell.Full; break;
      }
    }

    // Entry level
    public static void Run(Int32 max) {
      // The root is a bare node that is never applied to the board. Because Level stays 0 for it,
      // GoDeeper's closing undo skips it.
      _maxcount = max;
      // Step 1 - this will be the parent node with 0 moves
      SolitaireMove root = new SolitaireMove();
      // Step 2 - Analyze to get most basic moves
      root.Moves = Analyze(-1);
      // Step 3 - Add those moves to root.Moves, and go deeper
      Moves.AddRange(root.Moves);
      GoDeeper(root); // Root is same as parent node
    }

    // Explore next level
    private static void GoDeeper(SolitaireMove mn) {
      if (_history != null) _history("Digging into: " + mn.Id.ToString());
      // Nothing happens for a node without children or once the move cap has been passed.
      if (mn.Moves.Count > 0 && movecount <= _maxcount) {
        // Step 4 - perform this move
        foreach (SolitaireMove sm in mn.Moves) {
          // Step 5 - don't retest a move
          if (_history != null) _history("Examining " + sm.Id.ToString());
          if (sm.Used == false) {
            // Kind of a breadcrum trail
            Path.Add(sm.Id);
            PerformedMoves.Add(sm.Id);
            DoMove(sm);
            // Keep track of current node
            Level++;
            // Best is copied rather than aliased, because Path keeps shrinking as the search backs
            // out.
            if (Level > BestLevel) {
              Best.Clear();
              foreach (Int32 i in Path) Best.Add(i);
              BestLevel = Level;
            }
            sm.Used = true;
            // Step 6 - Analyze the new state
            sm.Moves = Analyze(sm.Id);
            // Step 7 - if the new state has moves, go deeper
            if (sm.Moves.Count > 0) {
              Moves.AddRange(sm.Moves);
              // When the recursive call returns normally, it has already undone sm, so the loop
              // goes on with this level's board as it was.
              GoDeeper(sm); // New node is parent
            } else {
              // 31 Level limit - for OOM exception!!!
              if (Level <= 31) {
                // Out of options, exploratorily undo move, and continue (for loop repeat at top)
                UnDoMove(sm);
                Level--;
                if (_history != null) _history(sm.Reverse() + " - Level now=" + Level.ToString());
                Path.RemoveAt(Path.Count - 1);
                PerformedMoves.Add(-sm.Id);
              } else
              // Out of memory kludge
                break; // Stop repeat processing in this branch
            }
          } else {
            if (_history != null) _history(sm.Id.ToString() + " already used");
          }
          // When the cap is reached, the closing undo below is skipped too, so Board and Path keep
          // the line where the search stopped.
          if (movecount >= _maxcount)
            break; // Stop repeat
        }
        // Out of options, undo move, and return to level above
        if (Level <= 31 && Level > 0 && movecount < _maxcount) {
          UnDoMove(mn);
          Level--;
          if (_history != null) _history(mn.Reverse() + " - Level now=" + Level.ToString() + " *");
          Path.RemoveAt(Path.Count - 1);
          PerformedMoves.Add(-mn.Id);
        }
      }
    }
  }
}
