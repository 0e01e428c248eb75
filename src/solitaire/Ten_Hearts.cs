/*
 * Builds the ten of hearts bitmap in canvas. The Card rectangles are applied to an rCard-sized
 * bitmap that is then scaled to width by height in one call. CreateCard does this on first use,
 * and Resize does it again when the size differs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Ten_Hearts : Heart
    {
        private void load_card()
        {
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            // A missing resource here makes the constructor throw ArgumentException.
            Image number = new Bitmap(this.GetType(), "r10.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            // Magenta marks the pixels that are made transparent afterwards.
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Five upright then five inverted pips, ten in all.
            FitImage(graph, heart, Card.rPos11);
            FitImage(graph, heart, Card.rPos31);
            FitImage(graph, heart, Card.rPos12);
            FitImage(graph, heart, Card.rPos32);
            FitImage(graph, heart, Card.rPos22);
            FitImage(graph, heart_upsidedown, Card.rPos26);
            FitImage(graph, heart_upsidedown, Card.rPos14);
            FitImage(graph, heart_upsidedown, Card.rPos34);
            FitImage(graph, heart_upsidedown, Card.rPos15);
            FitImage(graph, heart_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, heart, Card.rSuite);
            FitImage(graph, heart_upsidedown, Card.ruSuite);

            // number is rotated in place, so this must stay after the upright index draw.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);
            // Scales the template onto canvas in a single draw.
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // rFace.X 5, rCard.Width 40 and width 100 give 0.125 times 100, which is 12.5,
            // truncated to slip 12.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Ten_Hearts()
        {
            rank = 10;
        }

        public Ten_Hearts(int width, int height)
            : base(width, height)
        {
            rank = 10;
        }

        public override void Resize(int width, int height)
        {
            // Identical sizes leave canvas untouched.
            if (this.width != width || this.height != height)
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
