/*
 * Renders a face-up placeholder card: a light green rounded outline with a filled green circle at
 * its centre, on a transparent background. The bitmap is created on the first CreateCard call and
 * rebuilt by Resize only when the width or height changes.
 */
using System.Drawing;

namespace solitaire {
    public class Face_up_suit_stack_doily : Card
    {
        private void load_card()
        {
            slip = (int)((((double)Card.rFace.X) / Card.rCard.Width) * this.width);
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(canvas);
            g.Clear(Color.Magenta);
            RoundedRectangle rr = new RoundedRectangle();
            int w, h, y;
            w = width - slip * 2 - 1;
            h = height - slip * 2 - 1;
            y = w / 6;
            w = y * 4;
            h -= y * 3;
            Pen p = new Pen(Color.LightGreen, y / 2);
            SolidBrush b = new SolidBrush(Color.LightGreen);
            rr.DrawRoundRectangle(g, p, slip + y, slip + y, w, h, y);
            // The circle's centre is slip + w / 2 + y across and slip + h / 2 + y down, which
            // equals the outline's centre. At 165 by 255 the 36-pixel circle spans (63, 100) to
            // (99, 136).
            g.FillEllipse(b, slip + w / 2, slip + h / 2, y * 2, y * 2);
            canvas.MakeTransparent(Color.Magenta);
            g.Dispose();
            p.Dispose();
            b.Dispose();
        }
        public Face_up_suit_stack_doily()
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
