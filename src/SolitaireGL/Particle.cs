/*
 * Each particle is one four-sided fragment of a card face that is thrown with a random velocity,
 * falls under gravity, bounces off the bottom, left and right edges of the view, and is drawn with
 * the matching part of the card texture. Its corners are stored as fractions of the card size, and
 * every position, bounding box and draw call is recomputed from them plus pos on each access.
 * Update must be called once per frame to advance motion and age. Draw shrinks the fragment toward
 * its centre as its life runs out.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using QuickFont;
using System;
using System.Drawing;

namespace Solitaire
{
    class Particle
    {
        public Vector2 pos;
        public Vector2 velocity;
        /// <summary>
        /// Four corners in card space, where 0 to 1 spans the card's width and height. They serve
        /// both as shape and as texture coordinates.
        /// </summary>
        public Vector2[] points;
        public Card refCard;
        public Corner cornerType;

        Vector2 cardSize;
        bool alive;
        public int lifeSpan;
        int lifeCurrent;
        /// <summary>
        /// Stays 1 until fewer than 20% of frames remain, then falls linearly. For example, with
        /// lifeSpan 100, lifeCurrent 10 gives 10 / 20 = 0.5.
        /// </summary>
        float Scale { get { return Math.Min(1f,lifeCurrent / (lifeSpan * ALPHACUTOFF)); } }
        public Vector2 p1 { get { return points[0]; } }
        public Vector2 p2 { get { return points[1]; } }
        public Vector2 p3 { get { return points[2]; } }
        public Vector2 p4 { get { return points[3]; } }
        /// <summary>
        /// Maps a card-space corner into world space. For example, with cardSize (70,100) and pos
        /// (200,50), (0.5,0.5) becomes (235,100).
        /// </summary>
        public Vector2 p1Actual { get { return new Vector2(p1.X * cardSize.X + pos.X, p1.Y * cardSize.Y + pos.Y); } }
        public Vector2 p2Actual { get { return new Vector2(p2.X * cardSize.X + pos.X, p2.Y * cardSize.Y + pos.Y); } }
        public Vector2 p3Actual { get { return new Vector2(p3.X * cardSize.X + pos.X, p3.Y * cardSize.Y + pos.Y); } }
        public Vector2 p4Actual { get { return new Vector2(p4.X * cardSize.X + pos.X, p4.Y * cardSize.Y + pos.Y); } }
        /// <summary>
        /// Axis-aligned box around the four world corners. Y grows downward here, so the
        /// RectangleF's Bottom is the largest Y.
        /// </summary>
        public RectangleF colRec
        {
            get
            {
                float right = Math.Max(p1Actual.X, Math.Max(p2Actual.X, Math.Max(p3Actual.X, p4Actual.X)));
                float left = Math.Min(p1Actual.X, Math.Min(p2Actual.X, Math.Min(p3Actual.X, p4Actual.X)));
                float top = Math.Max(p1Actual.Y, Math.Max(p2Actual.Y, Math.Max(p3Actual.Y, p4Actual.Y)));
                float bottom = Math.Min(p1Actual.Y, Math.Min(p2Actual.Y, Math.Min(p3Actual.Y, p4Actual.Y)));

                return new RectangleF(left, bottom, right - left, top - bottom);
            }
        }

        public bool Alive { get { return alive; } }

        static float GRAVITY = 0.5f;

        static float BOUNCE_COEF = 0.8f;

        static float ALPHACUTOFF = 0.2f;

        public Particle(Vector2 cardPos, ref Card card, Corner corner, float posXLerp, float posYLerp, Vector2 cardSize,
                        float maxVelocity, int lifeSpan)
        {
            pos = cardPos;
            cornerType = corner;
            refCard = card;
            velocity = Vector2.Zero;
            this.cardSize = cardSize;
            alive = true;
            this.lifeSpan = lifeSpan;
            lifeCurrent = lifeSpan;
            // Each axis gets an independent random speed between -maxVelocity and maxVelocity.
            velocity = new Vector2(Calc.Lerp(-maxVelocity, maxVelocity, My.rand.NextDouble()), 
                                    Calc.Lerp(-maxVelocity, maxVelocity, My.rand.NextDouble()));
            points = new Vector2[4];
            // The first corner is always the card centre. The other three trace the chosen corner,
            // cut at posXLerp and posYLerp along its edges. For TopLeft with 0.4 and 0.6, the
            // corners are (0.5,0.5), (0,0.6), (0,0) and (0.4,0).
            points[0] = new Vector2(0.5f, 0.5f);
            if(corner == Corner.TopLeft)
            {
                points[1] = new Vector2(0f, 1f * posYLerp);
                points[2] = new Vector2(0f, 0f);
                points[3] = new Vector2(1f * posXLerp, 0f);
            } else if(corner == Corner.TopRight)
            {
                points[1] = new Vector2(1f * posXLerp, 0f);
                points[2] = new Vector2(1f, 0f);
                points[3] = new Vector2(1, 1f * posYLerp);
            } else if(corner == Corner.BottomRight)
            {
                points[1] = new Vector2(1, 1f * posYLerp);
                points[2] = new Vector2(1f, 1f);
                points[3] = new Vector2(1f * posXLerp, 1);
            } else if(corner == Corner.BottomLeft)
            {
                points[1] = new Vector2(1f * posXLerp, 1);
                points[2] = new Vector2(0f, 1);
                points[3] = new Vector2(0, 1f * posYLerp);
            }
        }

        public void Update(ref View view)
        {
            if (!alive)
                return;
            // Gravity is added before moving, so the very first step already falls.
            velocity = new Vector2(velocity.X, velocity.Y + GRAVITY);
            pos += velocity;

            if(colRec.Bottom >= view.BottomWorld)
            {
                // Reflecting only while moving toward the wall stops the velocity from flipping
                // again on frames where the box still overlaps the edge. The position is then
                // pushed back by the overlap.
                if(velocity.Y > 0)
                {
                    velocity.Y = -velocity.Y * BOUNCE_COEF;
                    pos.Y -= ( colRec.Bottom - view.BottomWorld);
                }
            }
            if(colRec.Right >= view.RightWorld)
            {
                if(velocity.X > 0)
                {
                    velocity.X = -velocity.X * BOUNCE_COEF;
                    pos.X -= (colRec.Right - view.RightWorld);
                }
            }
            // colRec.X equals its Left, so the shift moves the box exactly back onto the left
            // edge. The top edge is not checked, so a fragment can rise out of the viewport and
            // die.
            if( colRec.Left <= view.LeftWorld)
            {
                if(velocity.X < 0)
                {
                    velocity.X = -velocity.X * BOUNCE_COEF;
                    pos.X += (view.LeftWorld - colRec.X);
                }
            }

            lifeCurrent--;
            // A fragment dies once its box no longer touches the viewport or its frame count
            // reaches zero.
            if(!colRec.IntersectsWith(view.ViewPort) || lifeCurrent == 0) { alive = false; }
            
        }

        public void Draw(ref Texture2D cardTextureSheet)
        {
            Vector2 cardPosCenter = (p1Actual + p2Actual + p3Actual + p4Actual) / 4;
            // Corners are made relative to the centre so that scaling in DrawQuad shrinks the
            // fragment around its own middle.
            Vector2[] verticies = { p1Actual - cardPosCenter, p2Actual - cardPosCenter, p3Actual - cardPosCenter, p4Actual - cardPosCenter };
            
            // The card's cell in the sheet is converted to a pixel rectangle, then each card-space
            // corner is mapped into it. This gives each fragment the piece of the face it was cut
            // from.
            RectangleF coordsRec = new RectangleF(refCard.Cell.X * Card.Size.X, refCard.Cell.Y * Card.Size.Y,
                                                  Card.Size.X, Card.Size.Y);
            //Converting to 0-1 space from pixelspace due to OpenGL
            coordsRec = new RectangleF(coordsRec.Left / cardTextureSheet.Width, coordsRec.Top / cardTextureSheet.Height,
                                      coordsRec.Width / cardTextureSheet.Width, coordsRec.Height / cardTextureSheet.Height);
            Vector2[] coordsVec = new Vector2[4];
            for(int i = 0; i < 4; i ++)
            {
                coordsVec[i] = new Vector2(points[i].X * coordsRec.Width + coordsRec.Left, points[i].Y * coordsRec.Height + coordsRec.Top);
            }

            DrawQuad(ref cardTextureSheet, verticies, coordsVec, cardPosCenter, 0f, 1f, Scale);
        }

        void DrawQuad(ref Texture2D tex, Vector2[] verts, Vector2[] coords, Vector2 position, float rot, float alpha, float scale)
        {
            GL.BindTexture(TextureTarget.Texture2D, tex.Id);
            GL.Begin(PrimitiveType.Quads);
            for (int i = 0; i < verts.Length;i ++ )
            {
                // Scale and rotation are applied while the vertex is still relative to the centre,
                // before it is translated to position. Swapping that order would also move the
                // fragment.
                Vector2 vert = verts[i];
                vert *= scale;
                if (rot != 0)
                    vert = Calc.RotateAround(vert, Vector2.Zero, rot);
                vert += position;
                GL.Color4(1f, 1f, 1f, alpha);
                GL.TexCoord2(coords[i]);
                GL.Vertex3(new Vector3(vert.X, vert.Y, 0));
            }
            GL.End();
        }

    }
}
