/*
 * Moves a full set of cards toward new end positions as a closing animation. The constructor picks
 * one of three layouts at random: scattered, a grid, or a walk around the canvas border. It stores
 * one target point per card. Each NextAnimation call then moves every card part of the way, and
 * the caller repeats it until it returns false. If building a layout throws, the animation is
 * disabled and the first call returns false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    //
    //  class Finished_animation
    //  animation of cards jumping around after finished
    public class Finished_animation
    {
        private Image canvas;
        /// <summary>
        /// Cards are moved in place through SetPosition. Index i matches index i in final_position.
        /// </summary>
        private Card[] card;
        private int iteration;
        private Point[] final_position;

        public Finished_animation(Image canvas, Card[] cards)
        {
            try
            {
                this.canvas = canvas;
                this.card = cards;
                final_position = new Point[cards.Length];

                // Calls left. Each call moves a card 1/iteration of its remaining distance, so 100
                // calls reach the targets.
                iteration = 100;
		        Random r = new Random();
		        int i;

                // Next(3) yields 0, 1 or 2. The value 2 falls to the default border walk.
                int way = r.Next(3);

                switch (way)
                {
                    case 0:
                        // random
		                for(i=0; i < final_position.Length; i++)
		                {
			                // Limiting the offset to canvas size minus card size keeps each card
			                // fully inside the canvas when the card fits at all.
			                final_position[i].X = (int)(r.NextDouble() * (canvas.Width - card[i].Width));
			                final_position[i].Y = (int)(r.NextDouble() * (canvas.Height - card[i].Height));
		                }
                        break;
                    
                    case 1:
                        // lined up
                        int numx = canvas.Width / card[0].Width;
                        // Rows needed for 52 cards at numx per row, rounded up. Example: a
                        // 1400-wide canvas and 165-wide cards give numx = 8, so numy = 7, and a
                        // 1000-high canvas gives diffy = 142. A canvas narrower than one card
                        // makes numx 0, and the division throws into the catch.
                        int numy = (int)Math.Ceiling((double)52 / numx);
                        int diffy = canvas.Height / numy;

                        int index = 0;

                        for (int y = 0; y < numy; y++)
                        {
                            for (int x = 0; x < numx; x++)
                            {
                                // Stops after 52 targets even if the grid has more cells, such as
                                // 8 × 7 = 56. With fewer than 52 cards, the write goes out of
                                // range and ends in the catch.
                                if (index == 52)
                                    break;
                                final_position[index].X = x * card[0].Width;
                                final_position[index].Y = y * diffy;
                                index++;
                            }
                            if (index == 52)
                                break;
                        }
                        break;

                    default:

                        int x2 = 0;
                        int y2 = 0;
                        int dir = 0; // 0 == down, 1 == right, 2 == up, 3 = left
                        // Step length along the border, scaled to the canvas. For 1400 + 1000 it
                        // is 2400 * 85 / 2600 = 78 pixels.
                        int diff = (canvas.Width + canvas.Height) * 85 / 2600;


                        for (i = 0; i < final_position.Length; i++)
                        {
                            // The turn is tested before card i is placed, so a card that would
                            // cross an edge starts the next side. The walk goes down the left
                            // edge, right along the bottom, up the right edge, left along the top,
                            // then starts again at the top-left corner.
                            switch (dir)
                            {
                                case 0:
                                    if ((y2 + cards[i].Height) > canvas.Height)
                                    {
                                        dir = 1;
                                        // Starts one step right of the left column, whose cards
                                        // sit at x = 0.
                                        x2 = diff;
                                        y2 = canvas.Height - cards[i].Height;
                                        // Clamping keeps a card taller than the canvas at the top
                                        // edge instead of at a negative position.
                                        if (y2 < 0)
                                            y2 = 0;
                                    }
                                    break;
                                case 1:
                                    if ((x2 + cards[i].Width) > canvas.Width)
                                    {
                                        dir = 2;
                                        x2 = canvas.Width - cards[i].Width;
                                        if (x2 < 0)
                                            x2 = 0;
                                        y2 = canvas.Height - cards[i].Height;
                                        if (y2 < 0)
                                            y2 = 0;
                                    }
                                    break;
                                case 2:
                                    if (y2 < 0)
                                    {
                                        dir = 3;
                                        x2 = canvas.Width - cards[i].Width;
                                        if (x2 < 0)
                                            x2 = 0;
                                        y2 = 0;
                                    }
                                    break;
                                case 3:
                                    if (x2 < 0)
                                    {
                                        dir = 0;
                                        x2 = y2 = 0;
                                    }
                                    break;
                            }

                            final_position[i].X = x2;
                            final_position[i].Y = y2;
                            // Advances along the current side for the next card. The bounds test
                            // above catches any overshoot on the next pass.
                            switch (dir)
                            {
                                case 0:
                                    y2 += diff;
                                    break;
                                case 1:
                                    x2 += diff;
                                    break;
                                case 2:
                                    y2 -= diff;
                                    break;
                                case 3:
                                    x2 -= diff;
                                    break;
                            }
                        }

                        break;
                }
            }
            catch (Exception)
            {
                // Setting card to null and iteration to 0 makes NextAnimation return false on its
                // first call, so a failed layout ends the animation instead of throwing later.
                canvas = null;
                card = null;
                iteration = 0;
                final_position = null;
            }
        }
        public bool NextAnimation()
        {
            if (iteration < 1 || card == null || card.Length < 1)
                return false;
            
            // calculate the new position of the card
            for (int i = 0; i < card.Length; i++)
            {
                // Integer division means that at iteration 1 the whole remainder is added, so each
                // card lands exactly on its target. Example: from x = 0 toward 200, the first call
                // adds 200 / 100 = 2. The z order passes through unchanged.
                card[i].SetPosition(
                        card[i].pos_x + (final_position[i].X - card[i].pos_x) / iteration, 
                        card[i].pos_y + (final_position[i].Y - card[i].pos_y) / iteration,
                        card[i].z_order);
            }
            iteration--;
            // The call that makes the last move also returns false, so the 100th call both moves
            // the cards and reports the end.
            if (iteration < 1)
            {
                return false;
            }

            return true;
        }

    }

}
