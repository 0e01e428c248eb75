/*
 * Animates cards sliding to a target point. FlyingCard moves one card a fraction of the way on
 * each MoveNext call. FlyingCards steps a group of them together and drops each one as it arrives.
 * The caller repeats MoveNext until it returns false.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    //
    //  class FlyingCard
    //  animation for moving card
    public class FlyingCard
    {
        private Card card = null;
        private int num_steps; // how many steps to move to destination
        private int final_x;
        private int final_y;
        /// <summary>
        /// Counts down from 10, set by every constructor and by Reset, so MoveNext reaches the
        /// target in 10 calls.
        /// </summary>
        private int iteration;

        public FlyingCard(Card card)
        {
            this.card = card;
            num_steps = 10;
            final_x = 0;
            final_y = 0;
            iteration = 10;
        }
        public FlyingCard(Card card, int final_pos_x, int final_pos_y)
        {
            this.card = card;
            final_x = final_pos_x;
            final_y = final_pos_y;
            num_steps = 10;
            iteration = 10;
        }
        public FlyingCard(Card card, int final_pos_x, int final_pos_y, int num_steps)
        {
            this.card = card;
            final_x = final_pos_x;
            final_y = final_pos_y;
            this.num_steps = num_steps;
            iteration = 10;
        }
        public FlyingCard(Card card, int num_steps)
        {
            this.card = card;
            final_x = 0;
            final_y = 0;
            this.num_steps = num_steps;
            iteration = 10;
        }
        public FlyingCard(Card card, Point final_point)
        {
            this.card = card;
            final_x = final_point.X;
            final_y = final_point.Y;
            num_steps = 10;
            iteration = 10;
        }
        public FlyingCard(Card card, Point final_point, int num_steps)
        {
            this.card = card;
            final_x = final_point.X;
            final_y = final_point.Y;
            this.num_steps = num_steps;
            iteration = 10;
        }
        public int Steps
        {
            get { return num_steps; }
            set { num_steps = value; }
        }
        public int Final_PosX
        {
            get { return final_x; }
            set { final_x = value; }
        }
        public int Final_PosY
        {
            get { return final_y; }
            set { final_y = value; }
        }
        public void Reset()
        {
            // Lets the same instance fly again, for example after new targets are set through
            // Final_PosX and Final_PosY.
            iteration = 10;
        }
        public bool MoveNext()
        {
            // Each call adds 1/iteration of the remaining distance. With iteration 10, 9, … 1, the
            // last call adds the full remainder and lands on the target. Example: from 0 toward
            // 90, the first call adds 9. A null card or a finished run does nothing and returns
            // false.
            if (iteration < 1 || card == null)
                return false;

            // calculate the new position of the card
            card.SetPosition(
                card.pos_x + (final_x - card.pos_x) / iteration,
                card.pos_y + (final_y - card.pos_y) / iteration,
                card.z_order);
            iteration--;
            // The 10th call still makes the final move before returning false.
            if (iteration < 1)
            {
                return false;
            }
            return true;
        }
    }
    //
    //  class FlyingCards
    //  animation for multiple flying cards
    public class FlyingCards
    {
        /// <summary>
        /// Cards still in flight.
        /// </summary>
        private	ArrayList list;
	    /// <summary>
	    /// Finished cards are collected here during the pass and removed afterwards, because
	    /// removing from list inside the foreach would make its enumerator throw.
	    /// </summary>
	    private	ArrayList done_list;

	    public FlyingCards()
	    {
		    list = new ArrayList();
		    done_list = new ArrayList();
	    }
	    public void Add(FlyingCard flying_card)
	    {
		    list.Add(flying_card);
	    }
	    public bool MoveNext()
	    {
		    // Returns true on the pass that removes the last card, and false only on the next
		    // call, when the list is empty.
		    if (list == null || list.Count == 0)
			    return false;

		    // navigate the flying cards
		    foreach(FlyingCard flying_card in list)
		    {
			    // flying_card is done flying, mark the card for removal
			    if (!flying_card.MoveNext())
				    done_list.Add(flying_card);
		    }
		
		    // remove the cards that are done with flying
		    foreach(FlyingCard flying_card in done_list)
		    {
			    // done_list keeps entries from earlier passes, and this check skips those already
			    // removed.
			    if (list.Contains(flying_card))
				    list.Remove(flying_card);
		    }
		    return true;
	    }
    }
}
