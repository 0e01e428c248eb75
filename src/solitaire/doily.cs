/*
 * Two face-up placeholder cards, each showing three overlapping light green rounded outlines on a
 * transparent background. Vertical_stack_doily steps the outlines downward by y pixels, and
 * Horizontal_stack_doily steps them rightward. Both build the bitmap on the first CreateCard call
 * and always stay face up.
 */
using System.Drawing;

namespace solitaire {
    public class Vertical_stack_doily : Card
    {
        private void load_card()
        {
            // Uses the same inset ratio as Card.Resize: 27 at the default width 165.
            slip = (int)((((double)Card.rFace.X) / Card.rCard.Width) * this.width);
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(canvas);
            g.Clear(Color.Magenta);

            RoundedRectangle rr = new RoundedRectangle();
            // Fills in the magenta key colour clear the area under each next outline, so the
            // earlier outline is hidden there after MakeTransparent.
            SolidBrush b = new SolidBrush(Color.Magenta);
            int w, h, y;
            w = width - slip * 2 - 1;
            h = height - slip * 2 - 1;
            // At 165 by 255: w goes from 110 to 72, h from 200 to 146, y is 18, and the pen width
            // is 9.
            y = w / 6;
            w = y * 4;
            h -= y * 3;
            Pen p = new Pen(Color.LightGreen, y / 2);
            // All three outlines share x = slip + y; their tops are slip, slip + y and slip + 2y,
            // which is 27, 45 and 63 at the default size.
            rr.DrawRoundRectangle(g, p, slip + y, slip, w, h, y);
            rr.FillRoundRectangle(g, b, slip + y, slip + y, w, h, y);
            rr.DrawRoundRectangle(g, p, slip + y, slip + y, w, h, y);
            rr.FillRoundRectangle(g, b, slip + y, slip + y + y, w, h, y);
            rr.DrawRoundRectangle(g, p, slip + y, slip + y + y, w, h, y);

            canvas.MakeTransparent(Color.Magenta);
            g.Dispose();
            b.Dispose();
            p.Dispose();
        }
        public Vertical_stack_doily()
        {
            this.face_down = false;
        }
        public override void Flip()
        {
            face_down = false;
        }
        /// <summary>
        /// Skips the redraw when the size is unchanged.
        /// </summary>
        public override void Resize(int width, int height)
        {
            if (width != this.width || height != this.height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }
        public override void CreateCard()
        {
            if (canvas == null)
            {
                load_card();
            }
        }
    }

    public class Horizontal_stack_doily : Card
    {
        private void load_card()
        {
            slip = (int)((((double)Card.rFace.X) / Card.rCard.Width) * this.width);
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(canvas);
            g.Clear(Color.Magenta);

            RoundedRectangle rr = new RoundedRectangle();
            SolidBrush b = new SolidBrush(Color.Magenta);
            int w, h, y;
            w = width - slip * 2 - 1;
            h = height - slip * 2 - 1;
            y = w / 6;
            w = y * 4;
            h -= y * 3;
            Pen p = new Pen(Color.LightGreen, y / 2);
            // All three outlines share y = slip + y; their left edges are slip, slip + y and slip
            // + 2y.
            rr.DrawRoundRectangle(g, p, slip, slip + y, w, h, y);
            rr.FillRoundRectangle(g, b, slip + y, slip + y, w, h, y);
            rr.DrawRoundRectangle(g, p, slip + y, slip + y, w, h, y);
            rr.FillRoundRectangle(g, b, slip + y + y, slip + y, w, h, y);
            rr.DrawRoundRectangle(g, p, slip + y + y, slip + y, w, h, y);

            canvas.MakeTransparent(Color.Magenta);
            g.Dispose();
            b.Dispose();
            p.Dispose();
        }
        public Horizontal_stack_doily()
        {
            this.face_down = false;
        }
        public override void Flip()
        {
            face_down = false;
        }
        /// <summary>
        /// Unlike the vertical version, this redraws on every call, even when the size is
        /// unchanged.
        /// </summary>
        public override void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            load_card();
        }
        public override void CreateCard()
        {
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
