/*
 * Base class for playing cards and placeholders. It holds a card's position, stacking order, size
 * and face state, and draws either a shared face-down back or the subclass's face-up bitmap.
 * Subclasses fill canvas in CreateCard, which DrawOffset calls before each face-up draw. The back
 * is built from an embedded image: it is masked to a rounded card shape, scaled and outlined, then
 * shared by all cards through a static field. The class also supplies hit testing, overlap checks
 * against other cards, suit comparisons and z-order sorting.
 */
using System;
using System.Drawing;

namespace solitaire {
    public class Card : IComparable {
        /// <summary>
        /// x and y are the top-left drawing position. z is the stacking order used by OnTopOf and
        /// CompareTo, where a higher value lies nearer the top.
        /// </summary>
        protected int x, y, z;
        protected int width = 165;
        protected int height = 255;
        protected bool face_down = true;
        /// <summary>
        /// Face-up bitmap that subclasses build in CreateCard; DrawOffset draws it when the card is
        /// face up.
        /// </summary>
        protected Bitmap canvas;
        protected int rank;
        /// <summary>
        /// Inset from each edge used by OnTopOf. The constructor with a size and Resize set it to
        /// rFace.X / rCard.Width of the width, which is 27 for the default width 165.
        /// </summary>
        protected int slip = 27;
        /// <summary>
        /// Kept to 0, 1 or 2 by the Up3Pos setter.
        /// </summary>
        protected int card3_pos = 0;

        /// <summary>
        /// Names of the embedded back images that ChangeBackgroundImageResource and SetFaceDownCard
        /// accept; background_name is the one in use.
        /// </summary>
        protected static string[] background_names = { "frosted_flakes.jpg", "corn_pops.jpg", "cocoa_krispies.jpg", "froot_loops.jpg", "honey_smacks.jpg", "apple_jacks.jpg" };
        protected static string background_name = "apple_jacks.jpg"; // image to use as back of cards

        /// <summary>
        /// Layout rectangles in the 495 by 765 pixel space of rCard. The ratio rFace.X over
        /// rCard.Width sets the slip.
        /// </summary>
        protected static Rectangle rCard = new Rectangle(0, 0, 495, 765);
        protected static Rectangle rNumber = new Rectangle(24, 30, 51, 81);
        protected static Rectangle rSuite = new Rectangle(24, 120, 45, 66);
        protected static Rectangle ruNumber = new Rectangle(420, 654, 51, 81);
        protected static Rectangle ruSuite = new Rectangle(426, 585, 45, 66);
        protected static Rectangle rFace = new Rectangle(81, 72, 333, 624);
        protected static Rectangle rPos11 = new Rectangle(81, 72, 108, 153);
        protected static Rectangle rPos12 = new Rectangle(81, 228, 108, 153);
        protected static Rectangle rPos13 = new Rectangle(81, 309, 108, 153);
        protected static Rectangle rPos14 = new Rectangle(81, 387, 108, 153);
        protected static Rectangle rPos15 = new Rectangle(81, 543, 108, 153);
        protected static Rectangle rPos21 = new Rectangle(195, 72, 108, 153);
        protected static Rectangle rPos22 = new Rectangle(195, 153, 108, 153);
        protected static Rectangle rPos23 = new Rectangle(195, 189, 108, 153);
        protected static Rectangle rPos24 = new Rectangle(195, 309, 108, 153);
        protected static Rectangle rPos25 = new Rectangle(195, 423, 108, 153);
        protected static Rectangle rPos26 = new Rectangle(195, 459, 108, 153);
        protected static Rectangle rPos27 = new Rectangle(195, 543, 108, 153);
        protected static Rectangle rPos31 = new Rectangle(306, 72, 108, 153);
        protected static Rectangle rPos32 = new Rectangle(306, 228, 108, 153);
        protected static Rectangle rPos33 = new Rectangle(306, 309, 108, 153);
        protected static Rectangle rPos34 = new Rectangle(306, 387, 108, 153);
        protected static Rectangle rPos35 = new Rectangle(306, 543, 108, 153);

        /// <summary>
        /// One back bitmap shared by every card. CreateFaceDownCard rebuilds it when it is null or
        /// its size differs from the drawing card's size.
        /// </summary>
        protected static Image face_down_image = null;

        public int z_order {
            get { return z; }
            set { z = value; }
        }
        public int pos_x {
            get { return x; }
        }
        public int pos_y {
            get { return y; }
        }
        public int Width {
            get { return width; }
        }
        public int Height {
            get { return height; }
        }
        public int Slip {
            get { return slip; }
        }
        public bool FaceDown {
            get { return face_down; }
            set { face_down = value; }
        }
        public static string[] BackgroundNames {
            get { return background_names; }
        }
        public static string BackgroundName {
            // ChangeBackgroundImageResource ignores unknown names, so this setter can leave the
            // value unchanged.
            set { ChangeBackgroundImageResource(value); }
            get { return background_name; }
        }
        public int Up3Pos {
            // Out-of-range values fall back to 0; for example, 3 and -1 both store 0.
            set { card3_pos = value; if (card3_pos < 0 || card3_pos > 2) card3_pos = 0; }
            get { return card3_pos; }
        }
        public int Rank {
            get { return rank; }
        }

        /// <summary>
        /// Paints the rounded card shape in white at the 495 by 765 source size. Four 90-pixel
        /// circles form the corners, one rectangle fills the middle, and two rectangles fill the
        /// side strips between the corner circles.
        /// </summary>
        protected void DrawBlankCard(Graphics g)
        {
            g.FillEllipse(Brushes.White, 0, 0, 90, 90);
            g.FillEllipse(Brushes.White, 402, 0, 90, 90);
            g.FillEllipse(Brushes.White, 402, 672, 90, 90);
            g.FillEllipse(Brushes.White, 0, 672, 90, 90);
            g.FillRectangle(Brushes.White, 45, 0, 405, 762);
            g.FillRectangle(Brushes.White, 0, 45, 45, 675);
            g.FillRectangle(Brushes.White, 450, 45, 42, 675);
        }

        /// <summary>
        /// Outlines the opaque area with one black pixel. Each row is scanned left to right: the
        /// first opaque pixel of every run is blackened, as is the last one before transparency or
        /// the right edge. Each column is then scanned top to bottom the same way. Only alpha 0
        /// counts as transparent, so pixels blackened in the row pass stay opaque and do not
        /// disturb the column pass.
        /// </summary>
        protected void DrawBlackBorder(Bitmap b)
        {
            if (b == null)
                return;
            int i, j;
            bool bDraw, bLastDrawn;
            Color p;
            for (i = 0; i < b.Height; i++)
            {
                bDraw = true;
                bLastDrawn = false;
                for (j = 0; j < b.Width; j++)
                {
                    p = b.GetPixel(j, i);
                    // An opaque pixel after transparency, or at the start of the line, begins a
                    // run.
                    if (bDraw && p.A != 0)
                    {
                        b.SetPixel(j, i, Color.Black);
                        bDraw = false;
                        bLastDrawn = true;
                    }
                    else if (bLastDrawn && p.A == 0)
                    {
                        // The run has just ended, so its last pixel is the one before j.
                        b.SetPixel(j - 1, i, Color.Black);
                        bDraw = true;
                        bLastDrawn = false;
                    }
                    else if (bLastDrawn && (j == (b.Width - 1)))
                    {
                        // A run that touches the last pixel never meets transparency, so its end
                        // is marked here.
                        b.SetPixel(j, i, Color.Black);
                    }
                }
            }
            for (i = 0; i < b.Width; i++)
            {
                bDraw = true;
                bLastDrawn = false;
                for (j = 0; j < b.Height; j++)
                {
                    p = b.GetPixel(i, j);
                    if (bDraw && p.A != 0)
                    {
                        b.SetPixel(i, j, Color.Black);
                        bDraw = false;
                        bLastDrawn = true;
                    }
                    else if (bLastDrawn && p.A == 0)
                    {
                        b.SetPixel(i, j - 1, Color.Black);
                        bDraw = true;
                        bLastDrawn = false;
                    }
                    else if (bLastDrawn && (j == (b.Height - 1)))
                    {
                        b.SetPixel(i, j, Color.Black);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a back at this card's size. b2 becomes a mask of the card shape and b1 receives
        /// the back image stretched to 495 by 765. Every b1 pixel outside the mask is made fully
        /// transparent before b1 is scaled into b and outlined.
        /// </summary>
        private Image draw_face_down_card(Image back)
        {
            Bitmap b = new Bitmap(width, height);
            Bitmap b1 = new Bitmap(495, 765);
            Bitmap b2 = new Bitmap(495, 765);
            Graphics g1 = Graphics.FromImage(b2);
            if (g1 != null)
            {
                g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g1.Clear(Color.Magenta);
                DrawBlankCard(g1);
                // Turning the magenta background transparent leaves alpha 0 outside the card
                // shape, which the loop below tests.
                b2.MakeTransparent(Color.Magenta);
                g1.Dispose();
                g1 = Graphics.FromImage(b1);
                g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g1.DrawImage(back, 0, 0, b1.Width, b1.Height);
                // Visits all 495 * 765 = 378,675 pixels. Alpha below 10 counts as outside the
                // shape; the colour is kept, but its alpha is set to 0.
                for (int ix = 0; ix < b2.Width; ix++)
                {
                    for (int iy = 0; iy < b2.Height; iy++)
                    {
                        if (b2.GetPixel(ix, iy).A < 10)
                        {
                            Color c = Color.FromArgb(0, b1.GetPixel(ix, iy));
                            b1.SetPixel(ix, iy, c);
                        }
                    }
                }
                g1.Dispose();
                g1 = Graphics.FromImage(b);
                g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g1.DrawImage(b1, 0, 0, width, height);
                g1.Dispose();
            }
            b1.Dispose();
            b2.Dispose();

            // Outlining after scaling keeps the border one pixel wide at the final size.
            DrawBlackBorder(b);
            return b;
        }
        protected void CreateFaceDownCard()
        {
            // Rebuilds only when needed, so most draws reuse the cached back. Drawing a card whose
            // size differs from the cached back forces a rebuild.
            if (face_down_image == null || face_down_image.Width != width || face_down_image.Height != height)
            {
                // Loads the back from the embedded resource named background_name, found relative
                // to the Card type's namespace.
                Bitmap b = new Bitmap(typeof(Card), background_name);
                if (face_down_image != null) face_down_image.Dispose();
                face_down_image = draw_face_down_card(b);
                b.Dispose();
                // slip is recomputed only on a rebuild, using the same ratio as Resize.
                this.slip = (int)((((double)rFace.X) / rCard.Width) * this.width);
            }
        }
        /// <summary>
        /// Cuts six 190 by 271 tiles from the vertically stacked biggy.jpg strip. Tile ix is taken
        /// from y = ix * 271, so tile 2 starts at y 542.
        /// </summary>
        public Image[] GetFaceDownCards()
        {
            Image[] backs = new Image[6];
            Bitmap strip = new Bitmap(typeof(Card), "biggy.jpg");
            for (int ix = 0; ix < 6; ix++)
            {
                backs[ix] = new Bitmap(190, 271);
                Graphics g = Graphics.FromImage(backs[ix]);
                Rectangle r = new Rectangle(0, 0, 190, 271);
                g.DrawImage(strip, r, 0, ix * 271, 190, 271, GraphicsUnit.Pixel);
            }
            return backs;
        }
        public void SetFaceDownCard(int index)
        {
            // Indexes outside background_names are ignored. Otherwise the shared back is dropped
            // and rebuilt at once at this card's size.
            if (index >= 0 && index < background_names.Length)
            {
                background_name = background_names[index];
                face_down_image = null;
                this.CreateFaceDownCard();
            }
        }
        /// <summary>
        /// Accepts only a name listed in background_names. The cleared back is rebuilt lazily on
        /// the next face-down draw.
        /// </summary>
        public static void ChangeBackgroundImageResource(string name)
        {
            foreach (string n in background_names)
            {
                if (n == name)
                {
                    face_down_image = null;
                    background_name = name;
                }
            }
        }


        public static void ChangeBackgroundImage(string file_name)
        {
        }

        /// <summary>
        /// Keeps the 165 by 255 defaults and slip 27, and starts z at -1, below any non-negative z.
        /// </summary>
        public Card()
        {
            x = y = 0;
            z = -1;
            canvas = null;
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one leaves z at 0.
        /// </summary>
        public Card(int width, int height)
        {
            this.width = width;
            this.height = height;
            slip = (int)((((double)rFace.X) / rCard.Width) * this.width);
        }
        public void SetPosition(int startx, int starty, int startz)
        {
            x = startx;
            y = starty;
            z = startz;
        }
        /// <summary>
        /// Updates only the size and slip; the doily subclasses override this to redraw their
        /// canvas as well.
        /// </summary>
        public virtual void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            slip = (int)((((double)rFace.X) / rCard.Width) * this.width);
        }
        /// <summary>
        /// Uses a half-open box: with x 10 and width 165, px 174 hits and 175 misses.
        /// </summary>
        public bool HitTest(int px, int py)
        {
            if (px >= x && px < (x + width) && py >= y && py < (y + height))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when this card has a higher z than card and their rectangles overlap after each is
        /// shrunk by its own slip. A null card counts as covered.
        /// </summary>
        public bool OnTopOf(Card card)
        {
            if (card == null)
                return true;
            if (z > card.z_order)
            {
                // With width 165 and slip 27 at the same y, this card at x 100 over a card at x 0
                // gives 127 < 138, an overlap. At x 120 it gives 147 < 138, which fails.
                if (this.x + Width - slip >= card.pos_x + card.Slip &&
                    this.y + Height - slip >= card.pos_y + card.Slip &&
                    this.x + slip < card.pos_x + card.width - card.Slip &&
                    this.y + slip < card.pos_y + card.height - card.Slip)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }


        /// <summary>
        /// True when this card lies over any card in the stack, as judged by OnTopOf.
        /// </summary>
        public bool OnTopOf(Stack stack)
        {
            return stack.Underneath(this);
        }
        /// <summary>
        /// Compares suits by subclass type. A null card, or a card that is not a Club, Heart,
        /// Diamond or Spade, gives false.
        /// </summary>
        public static bool SuitsMatch(Card card1, Card card2)
        {
            if (card1 == null || card2 == null)
            {
                return false;
            }
            if (card1 is Club && card2 is Club)
            {
                return true;
            }
            if (card1 is Heart && card2 is Heart)
            {
                return true;
            }
            if (card1 is Diamond && card2 is Diamond)
            {
                return true;
            }
            if (card1 is Spade && card2 is Spade)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A null on either side counts as opposite. Otherwise the result is true only for one Club
        /// or Spade paired with one Diamond or Heart.
        /// </summary>
        public static bool SuitsOpposite(Card card1, Card card2)
        {
            if (card1 == null || card2 == null)
            {
                return true;
            }
            if ((card1 is Club || card1 is Spade) && (card2 is Diamond || card2 is Heart))
            {
                return true;
            }
            if ((card2 is Club || card2 is Spade) && (card1 is Diamond || card1 is Heart))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draws the image scaled to fit the box while keeping its aspect ratio, centred along the
        /// axis with spare room. For example, a 200 by 100 image in a 100 by 100 box has ratios 2
        /// and 1, so it is drawn 100 by 50 at y + 25.
        /// </summary>
        protected void FitImage(Graphics g, Image image, int x, int y, int width, int height)
        {
            if (g == null || image == null || width < 1 || height < 1)
            {
                return;
            }
            double width_ratio = (double)image.Width / width;
            double height_ratio = (double)image.Height / height;
            if (width_ratio < height_ratio)
            {
                int new_width = (int)(image.Width / height_ratio);
                x += (width - new_width) / 2;
                g.DrawImage(image, x, y, new_width, height);
                return;
            }
            int new_height = (int)(image.Height / width_ratio);
            y += (height - new_height) / 2;
            g.DrawImage(image, x, y, width, new_height);
        }
        protected void FitImage(Graphics g, Image image, Rectangle r)
        {
            FitImage(g, image, r.X, r.Y, r.Width, r.Height);
        }
        public virtual void CreateCard()
        {
        }
        public void Draw(Graphics g)
        {
            DrawOffset(g, 0, 0);
        }
        /// <summary>
        /// Draws at the stored position shifted by dx and dy, without changing that position.
        /// Face-down cards use the shared back; face-up cards call CreateCard first so subclasses
        /// can build canvas lazily.
        /// </summary>
        public void DrawOffset(Graphics g, int dx, int dy)
        {
            if (g == null)
            {
                return;
            }
            int draw_x = x + dx;
            int draw_y = y + dy;

            if (face_down)
            {
                CreateFaceDownCard();
                g.DrawImage(face_down_image, draw_x, draw_y);
            }
            else
            {
                CreateCard();
                g.DrawImage(canvas, draw_x, draw_y);
            }
        }
        public virtual void Flip()
        {
            face_down = !face_down;
        }
        public void Move(int delta_x, int delta_y)
        {
            x += delta_x;
            y += delta_y;
        }

        // IComparable
        public int CompareTo(Object obj)
        {
            // Orders by z ascending, so sorting puts lower cards first. A null or non-Card object
            // gives -1, which places this card before it.
            if (obj == null)
            {
                return -1;
            }
            else if (obj is Card)
            {
                Card c = (Card)obj;
                if (z < c.z_order)
                {
                    return -1;
                }
                if (z > c.z_order)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return -1;
            }
        }
    }
}
