using System.Drawing;

namespace solitaire
{
    ///<summary>
    ///Six_Club Card Class
    ///This class is derived from the Club class and represents a six club card.
    ///</summary>
    public class Six_Clubs : Club
    {
        ///<summary>
        ///load_card method
        ///This method creates all the graphics for this card.
        ///</summary>
        private void load_card()
        {

            // Bitmap throws ArgumentException if width or height is zero or negative, so both must
            // be positive before this runs.
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);				// instantiate a bitmap to the size of the card requested

            Bitmap tcanvas = new Bitmap(rCard.Width, rCard.Height);					// instantiate a bitmap to the original size of the card

            // If the embedded resource is missing or misnamed, this constructor throws.
            Image img_number_b = new Bitmap(this.GetType(), "b6.gif");		// load the number image

            Graphics tg = Graphics.FromImage(tcanvas);									// get the graphics object of the large bitmap
            tg.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;		// set HighQuality for optimal drawing.
            // Magenta is the colour key: every pixel left exactly magenta becomes transparent, so
            // the artwork must not use that colour.
            tg.Clear(Color.Magenta);													// clear out the work area
            DrawBlankCard(tg);                                                          // draw a blank card
            // Six pip calls for rank 6, four upright and two upside down; the pip count must match
            // rank.
            FitImage(tg, club, rPos11);                                                // draw the 6 suite graphics
            FitImage(tg, club, rPos31);
            FitImage(tg, club, rPos13);
            FitImage(tg, club, rPos33);
            FitImage(tg, club_upsidedown, rPos15);
            FitImage(tg, club_upsidedown, rPos35);
            FitImage(tg, img_number_b, rNumber);                                        // draw the number graphic

            FitImage(tg, club, rSuite);                                          // draw the suite in the upper left corner
            FitImage(tg, club_upsidedown, ruSuite);                              // draw the upside down suite in the lower right corner

            // RotateFlip changes img_number_b in place, so the upright number must be drawn before
            // this call.
            img_number_b.RotateFlip(RotateFlipType.Rotate180FlipNone);                  // Rotate the number graphic
            FitImage(tg, img_number_b, ruNumber);                                       // draw the upside down number graphic in the lower right corner

            tcanvas.MakeTransparent(System.Drawing.Color.Magenta);                      // make the magenta color transparent

            Graphics g = Graphics.FromImage(canvas);																// get the graphics object for the card
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;									// set HighQuality mode
            g.Clear(Color.Magenta);																// clear the working space
            // Stretched to exactly width by height, so rCard's proportions are not kept. Next,
            // only exactly magenta pixels turn transparent; edge pixels blended by interpolation
            // keep their colour.
            g.DrawImage(tcanvas, 0, 0, width, height	);										// draw the large card onto the small card
            canvas.MakeTransparent(System.Drawing.Color.Magenta);						// make the magenta color transparent
            DrawBlackBorder(canvas);													// draw a black border around the card
            tg.Dispose();
            g.Dispose();
            tcanvas.Dispose();
            img_number_b.Dispose();
            // The double casts avoid integer division, which gives 0 whenever rFace.X <
            // rCard.Width. For example, with rFace.X 40, rCard.Width 400 and width 85: 0.1 × 85 =
            // 8.5, truncated to 8.
            slip = (int)(((double)rFace.X / (double)rCard.Width) * width);						// set the slip to the scaled width of the upper left corner so we can see the number and suite
        }

        ///<summary>
        ///Six_Clubs initializer method
        ///This method initializes the member variables to default values.
        ///</summary>
        public Six_Clubs()
        {
            rank = 6;
        }

        ///<summary>
        ///Six_Clubs initializer method
        ///This method initializes the member variables to default values.
        ///</summary>
        ///<param name="width">card width</param>
        ///<param name="height">card height</param>
        public Six_Clubs(int width, int height)
            : base(width, height)
        {
            rank = 6;
        }

        ///<summary>
        ///Resize method
        ///This method reloads the graphics for the card at a new size. This method will
        ///not load the graphics for the same size card. This function conserves resources by 
        ///reloading graphics only when a new size is requested. Otherwise the previously loaded 
        ///graphics are returned.
        ///</summary>
        ///<param name="width">the card width</param>
        ///<param name="height">the card height</param>
        public override void Resize(int width, int height)
        {
            // An unchanged size keeps the existing canvas, even while it is still null, so
            // CreateCard is needed for the first draw.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                // Fields are set first because load_card reads them, not these parameters.
                load_card();
            }
        }

        ///<summary>
        ///CreateCard method
        ///This method is called before the canvas property is accessed. It loads a default
        ///size card if no card currently exists.
        ///</summary>
        public override void CreateCard()
        {
            // Draws only once; a later size change must go through Resize.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
