/*
 * Base class for club cards that keeps an upright and a rotated copy of the embedded club image,
 * shared by every club card. The static constructor builds both copies once, and the Load methods
 * rebuild an image only when its field is null.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Summary description for Club.
    /// </summary>
    public class Club : Card
    {
        /// <summary>
        /// Static, so Jack_Clubs, Queen_Clubs and every other club card read these same two images
        /// when they draw their corners.
        /// </summary>
        protected static Image club;
        protected static Image club_upsidedown;

        //
        //  static constructor
        static Club()
        {
            // load the club suite
            club = new Bitmap(typeof(Club), "Club.gif");

            // make a rolling image of club for the upsidedown card
            if (club != null)
            {
                // The clone is rotated instead of the original, so the upright image stays correct
                // for the lower-right corner.
                club_upsidedown = (Image)club.Clone();
                if (club_upsidedown != null)
                    club_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
        }
        public Club()
            : base()
        {
        }
        public Club(int width, int height)
            : base(width, height)
        {
        }
        protected Image LoadClub()
        {
            if (club == null)
                club = new Bitmap(GetType(), "Club.gif");
            return club;
        }
        protected Image LoadClub_upsidedown()
        {
            if (club_upsidedown == null)
            {
                // Loads a fresh bitmap instead of cloning club, so this works even when club is
                // null.
                club_upsidedown = new Bitmap(GetType(), "Club.gif");

                if (club_upsidedown != null)
                    club_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            return club_upsidedown;
        }
    }
}
