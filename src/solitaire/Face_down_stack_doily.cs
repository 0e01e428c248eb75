/*
 * Renders a face-up placeholder card: a light green rounded outline crossed by an X, on a
 * transparent background. CreateCard builds the bitmap once, Resize rebuilds it only when the size
 * changes, and Flip never turns the card face down.
 */
using System.Drawing;

namespace solitaire {
    public class Face_down_stack_doily : Card
    {
        private void load_card()
        {
            // At the default width 165 this gives 81 / 495 * 165 = 27.
            slip = (int)((((double)Card.rFace.X) / Card.rCard.Width) * this.width);
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(canvas);
            g.Clear(Color.Magenta);
            RoundedRectangle rr = new RoundedRectangle();
            int w, h, y;
            // At 165 by 255: w 110, h 200, y 18, so the outline is 72 by 146 at (45, 45), with
            // corner radius 18 and a 9-pixel pen.
            w = width - slip * 2 - 1;
            h = height - slip * 2 - 1;
            y = w / 6;
            w = y * 4;
            h -= y * 3;
            Pen p = new Pen(Color.LightGreen, y / 2);
            rr.DrawRoundRectangle(g, p, slip + y, slip + y, w, h, y);
            // At the default size the diagonals run from (63, 63) to (102, 174) and from (102, 63)
            // to (63, 174), crossing inside the outline.
            g.DrawLine(p, slip + y + y, slip + y + y, width - slip - y - y, height - slip - y - y - y);
            g.DrawLine(p, width - slip - y - y, slip + y + y, slip + y + y, height - slip - y - y - y);
            canvas.MakeTransparent(Color.Magenta);
            g.Dispose();
            p.Dispose();
        }
        public Face_down_stack_doily()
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
