/*
 * Renders a face-up placeholder card holding one light green rounded outline on a transparent
 * background. CreateCard builds it lazily and Resize redraws it only when the size changes.
 */
using System.Drawing;

namespace solitaire {
    public class Face_up_stack_doily : Card
    {
        private void load_card()
        {
            // The inset is proportional to the width: 27 at the default width 165.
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
            // At 165 by 255 this yields a 72 by 146 outline at (45, 45), with corner radius 18 and
            // pen width 9.
            h -= y * 3;
            Pen p = new Pen(Color.LightGreen, y / 2);
            rr.DrawRoundRectangle(g, p, slip + y, slip + y, w, h, y);
            // Everything still magenta, which is all but the outline, becomes transparent.
            canvas.MakeTransparent(Color.Magenta);
            g.Dispose();
            p.Dispose();
        }
        public Face_up_stack_doily()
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
