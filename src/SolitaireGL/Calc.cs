using System;
using System.Linq;
using OpenTK;
using System.Drawing;

namespace Solitaire{
	class Calc{
		#region math methods
		//operatoins
		public static Vector2 RotateAround(Vector2 point, Vector2 origin, float radians) {
			// Rotation by radians using rotated basis vectors. Example: point (1,0) around (0,0)
			// by pi/2 gives right (0,1), up (-1,0), result (0,1).
			Vector2 diff = point - origin;
			Vector2 right = new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
			Vector2 up = new Vector2((float)Math.Cos(radians + MathHelper.PiOver2), (float)Math.Sin(radians + MathHelper.PiOver2));
			
			point = diff.X * right + diff.Y * up;
			point += origin;
			return point;
		}
		public static double DirectionTo(Vector2 from, Vector2 to) {
			// Result is in radians in [-pi, pi]. From (0,0) to (0,1) it gives pi/2.
			return Math.Atan2(to.Y - from.Y, to.X - from.X);
		}

		//returns the distance
		public static float Distance(Vector2 p1, Vector2 p2) {
			return (float) Math.Sqrt(Math.Pow(p2.X-p1.X, 2) + Math.Pow(p2.Y-p1.Y,2));
		}
		//returns the distance but squared...
		public static float DistanceSquared(Vector2 p1, Vector2 p2) {
			// Skips Sqrt, so it is enough for comparing distances.
			return (float)(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
		}
		//shape methods
		public static RectangleF Grow(float amount, RectangleF rec) {
			// Each side moves out by amount. (0,0,10,10) grown by 2 becomes (-2,-2,14,14), and a
			// negative amount shrinks it.
			return new RectangleF(rec.X - amount, rec.Y - amount, rec.Width + (amount * 2), rec.Height + (amount * 2));
		}
		//Interpolation methods
		//returns the value interpolated between min and max by the given amount.
		public static float Lerp(float min, float max, float amount) {
			// amount is not clamped, so values outside 0..1 extrapolate. Lerp(10, 20, 0.25) is
			// 12.5.
			return (min + ((max - min) * amount));
		}
		public static double Lerp(double min, double max, double amount) {
			return (min + ((max - min) * amount));
		}
		//casting
		public static float Lerp(float min, float max, double amount) {
			return (float) (min + ((max - min) * amount));
		}

		/// <summary>
		/// Performs a Sweep test on the given entities.
		/// </summary>
		/// <param name="staticRec">The static entity.</param>
		/// <param name="moveRec">The moving entity.</param>
		/// <param name="velocity">The moving entitys velocity.</param>
		/// <param name="solution">The resulting position of the sweep test.</param>
		/// <returns>True if there is sweep between the two entities.</returns>
		public static bool SweepTest(RectangleF staticRec, RectangleF moveRec, Vector2 velocity, out RectangleF solution, bool isPlatform = false) {
			//check collision normally with the bounding box.
			RectangleF broadR = moveRec;
			// Broadphase: the union of the start and end rectangles covers the whole move, and
			// missing it means the move is free.
			RectangleF nextR = new RectangleF(moveRec.X + velocity.X, moveRec.Y + velocity.Y, moveRec.Width, moveRec.Height);
			RectangleF board = RectangleF.Union(broadR, nextR);
			if(!staticRec.IntersectsWith(board)) {
				//if we don't collide on anything, just return the end of this velocity.
				solution = nextR;
				return false;
			}

			//start sweep test.
			//broadphase check
			float xDifC = 0;
			// Signed gap to the near edge in the direction of travel. Zero velocity takes the else
			// branch and is handled after the division.
			if (velocity.X > 0) {
				//if we are moving right, check left and right side
				xDifC = staticRec.Left - broadR.Right;
			}
			else {
				//otherwise, check right and left instead
				xDifC = -(broadR.Left - staticRec.Right);
			}

			//same thing, but for y now.
			float yDifC = 0;
			if (velocity.Y > 0) {
				yDifC = staticRec.Top - broadR.Bottom;
			}
			else {
				yDifC = -(broadR.Top - staticRec.Bottom);
			}

			//entry distance for each axis
			double xEntry = xDifC / velocity.X;
			double yEntry = yDifC / velocity.Y;

			// both have to be less than zero, if not then it's not going NEAR the rectangle (from the
			// broadphase's point of view...)
			if((xEntry < 0 && yEntry < 0)
				|| (xEntry > 1 && yEntry > 1)) {
				//no collison and no movement. 
				solution = nextR;
				return false;
			}

			//entry time 
			// (the larger one since they both have to be less than one, and the smaller one doesn't count as much
			double entry;
			// Infinity comes from zero velocity on that axis, so the other axis alone decides.
			// Both infinite means no motion toward the rectangle.
			if(Double.IsInfinity(xEntry) || Double.IsInfinity(yEntry)) {
				if(Double.IsInfinity(xEntry) && !Double.IsInfinity(yEntry)) {
					entry = yEntry;
				}
				else if(Double.IsInfinity(yEntry) && !Double.IsInfinity(xEntry)) {
					entry = xEntry;
				}
				else {
					solution = nextR;
					return false;
				}
			}
			else {
				// Overlap starts only once both axes overlap, so the later entry counts.
				entry = Math.Max(xEntry, yEntry);
			}

			//exit distances for each axis
			float xExitC = 0;
			if (velocity.X > 0) {
				xExitC = staticRec.Right - broadR.Left;
			}
			else {
				xExitC = -(broadR.Right - staticRec.Left);
			}

			float yExitC = 0;
			if (velocity.Y > 0) {
				yExitC = staticRec.Bottom - broadR.Top;
			}
			else {
				yExitC = -(broadR.Bottom - staticRec.Top);
			}

			//exit times for each axis
			double xExit = xExitC / velocity.X;
			double yExit = yExitC / velocity.Y;

			//exit time
			//(the smallest one since that is how much we are allowed to move, the bigger one will be past our
			// terminal velocity
			double exit;
			if(Double.IsInfinity(xExit) || Double.IsInfinity(yExit)) {
				if(Double.IsInfinity(xExit) && !Double.IsInfinity(yExit)) {
					exit = yExit;
				}
				else if(Double.IsInfinity(yExit) && !Double.IsInfinity(xExit)) {
					exit = xExit;
				}
				else {
					solution = nextR;
					return false;
				}
			}
			else {
				// Overlap ends as soon as either axis separates, so the earlier exit counts.
				exit = Math.Min(xExit, yExit);
			}

			//narrowphase
			if(exit < entry) {
				//means that there is no intersection. If they do collide, they should already
				//know about it - broadphase would have told them. 
				solution = nextR; // no collison!
				return false;
			}

			//Edit the velocity based on the normals.
			Vector2 recVel = new Vector2(broadR.X, broadR.Y) + (velocity * (float)entry);
			// One-way collision: it only collides when Y is the last axis entered with positive Y
			// velocity, hitting staticRec's Top.
			if (isPlatform) {
				//if the entry angle (x axis entry angle ratio) is less than the y axis entry angle ratio
				if(xEntry > yEntry && !Double.IsInfinity(xEntry)) {
					solution = nextR; // no collison!
					return false;
				}
				if(yEntry > xEntry && !Double.IsInfinity(yEntry) && velocity.Y < 0) {
					solution = nextR; // no collison!
					return false;
				}
				if(Double.IsInfinity(yEntry)) {
					solution = nextR; // no collison!
					return false;
				}
				if(Double.IsInfinity(xEntry) && velocity.Y <= 0) {
					solution = nextR; // no collison!
					return false;
				}
			}

			// Only the axis entered last is snapped flush to the face hit. With equal entries
			// neither is snapped and the swept position stays.
			if(xEntry > yEntry && !Double.IsInfinity(xEntry)) {
				if(velocity.X > 0) {
					recVel.X = staticRec.Left - broadR.Width;
				}
				else if(velocity.X < 0) {
					recVel.X = staticRec.Right;
				}
			}
			if(yEntry > xEntry && !Double.IsInfinity(yEntry)) {
				if(velocity.Y > 0) {
					recVel.Y = staticRec.Top - broadR.Height;
				}
				else if(velocity.Y < 0) {
					recVel.Y = staticRec.Bottom;
				}
			}

			//if we are here, there is a collision.
			solution = new RectangleF(recVel.X, recVel.Y, moveRec.Width, moveRec.Height);

			return true;

		}
		#endregion
	}
}
