/*
 * Renders the two of diamonds into canvas. A template at the reference rCard size gets the blank
 * card, one upright and one inverted pip and both corner indices. It is then scaled onto canvas,
 * magenta is made transparent and a border is added; slip follows from rFace at the new width.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Two_Diamonds : Diamond
    {
        private void load_card()
        {
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            // Reloaded from the embedded resource on every rebuild.
            Image number = new Bitmap(this.GetType(), "r2.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // One pip upright, one inverted.
            FitImage(graph, diamond, Card.rPos21);
            FitImage(graph, diamond_upsidedown, Card.rPos27);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // Rotating number changes it in place, so the upright index is drawn before this.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);
            graph.DrawImage(card, 0, 0, width, height);
            // Canvas magenta left around the scaled card becomes transparent.
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // rFace.X 6, rCard.Width 48 and width 64 give 8.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Two_Diamonds()
        {
            rank = 2;
        }

        public Two_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 2;
        }

        public override void Resize(int width, int height)
        {
            // Redraws only when the size actually changes.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            // Builds just once, on first use.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
