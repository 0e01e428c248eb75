/*
 * Renders a face-up placeholder card showing three overlapping light green rounded outlines, each
 * stepped diagonally by y pixels, on a transparent background. CreateCard draws it once and Resize
 * redraws it only on a size change.
 */
using System.Drawing;

namespace solitaire {
    public class Face_up_three_stack_doily : Card
    {
        private void load_card()
        {
            slip = (int)((((double)Card.rFace.X) / Card.rCard.Width) * this.width);
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(canvas);
            g.Clear(Color.Magenta);
            RoundedRectangle rr = new RoundedRectangle();
            // Filling with the magenta key colour punches a hole. Once MakeTransparent runs, each
            // later outline hides the parts of the earlier ones beneath it.
            SolidBrush b = new SolidBrush(Color.Magenta);
            int w, h, y;
            w = width - slip * 2 - 1;
            h = height - slip * 2 - 1;
            y = w / 6;
            w = y * 4;
            h -= y * 3;
            Pen p = new Pen(Color.LightGreen, y / 2);
            // The back outline sits at (slip, slip). At 165 by 255 the three outlines start at 27,
            // 45 and 63 on both axes, and each is 72 by 146.
            rr.DrawRoundRectangle(g, p, slip, slip, w, h, y);
            rr.FillRoundRectangle(g, b, slip + y, slip + y, w, h, y);
            rr.DrawRoundRectangle(g, p, slip + y, slip + y, w, h, y);
            rr.FillRoundRectangle(g, b, slip + y + y, slip + y + y, w, h, y);
            rr.DrawRoundRectangle(g, p, slip + y + y, slip + y + y, w, h, y);
            canvas.MakeTransparent(Color.Magenta);
            g.Dispose();
            b.Dispose();
            p.Dispose();
        }
        public Face_up_three_stack_doily()
        {
            this.face_down = false;
        }
        public override void Flip()
        {
            face_down = false;
        }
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
}
