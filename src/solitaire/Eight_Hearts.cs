/*
 * Builds the eight of hearts image in canvas, sized by width and height. Drawing happens at the
 * fixed rCard size in a temporary bitmap, which is then scaled onto canvas, so the layout
 * rectangles are used unscaled. CreateCard triggers this lazily, and Resize repeats it after a
 * size change.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Eight_Hearts : Heart
    {
        private void load_card()
        {
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            // Loaded from an embedded resource scoped to this type's namespace; a missing resource
            // throws ArgumentException.
            Image number = new Bitmap(this.GetType(), "r8.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            // Magenta is the fill later keyed to transparent, so pixels not painted over end up
            // see-through.
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Heart pips: five upright and three inverted, eight in total.
            FitImage(graph, heart, Card.rPos11);
            FitImage(graph, heart, Card.rPos23);
            FitImage(graph, heart, Card.rPos31);
            FitImage(graph, heart, Card.rPos13);
            FitImage(graph, heart, Card.rPos33);
            FitImage(graph, heart_upsidedown, Card.rPos15);
            FitImage(graph, heart_upsidedown, Card.rPos25);
            FitImage(graph, heart_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, heart, Card.rSuite);
            FitImage(graph, heart_upsidedown, Card.ruSuite);

            // Flipped after the upright index is drawn, because the flip alters number itself.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // slip is rFace.X as a fraction of rCard.Width, applied to width.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Eight_Hearts()
        {
            rank = 8;
        }

        public Eight_Hearts(int width, int height)
            : base(width, height)
        {
            rank = 8;
        }

        public override void Resize(int width, int height)
        {
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            // Only the first call draws; afterwards canvas is set, and Resize handles size
            // changes.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
