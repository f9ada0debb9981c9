/*
 * Spawns a group of cows in a loose block just right of x 640 and steps them each frame. Every
 * on-screen cow clears its thinking, reacts to the other cows, to the passed entities and to live
 * baddies, then moves using the shared AI parameters. Cows that leave the screen are flagged dead
 * and pruned after the loop. ResetHerd rebuilds the whole group from herdSize.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlvaTec
{
    class Herd
    {
        int herdSize;
        int speed;

        private Random random = new Random();
        Texture2D herdTex;

        /// <summary>
        /// Refilled to herdSize by ResetHerd and pruned of dead cows at the end of each Update.
        /// </summary>
        public List<Cow> herd;
        protected AIParameters aiParams; //should use a different one, moved in order to suppport diff flocks

        /// <summary>
        /// Write-only; the new parameters take effect from the next Update, since every ReactTo and
        /// cow Update call reads this field.
        /// </summary>
        public AIParameters FlockParams
        {
            set
            {
                aiParams = value;
            }
        }

        public Herd(Texture2D theTex, AIParameters aiParams, int flockSize, int speed)
        {
            this.speed = speed;
            herdTex = theTex;
            herd = new List<Cow>();
            this.aiParams = aiParams;
            herdSize = flockSize;
            ResetHerd();
        }

        public void Update(GameTime gameTime, Herd otherHerd, params Entity[] entities)
        {
            foreach (Cow cow in herd)
            {
                // Leaving the camera's view counts as death; the cow is only flagged here because
                // removing it from herd inside this foreach would throw, so removal waits for
                // RemoveAll after the loop.
                if (!Camera2D.Instance.onScreen(cow))
                {
                    cow.Alive = false;
                }
                else
                {
                    cow.ResetThink();
                    foreach (Cow cow2 in herd)
                    {
                        if (cow != cow2)
                            cow.ReactTo(cow2, ref aiParams);
                    }
                    foreach (Entity e in entities)
                        cow.ReactTo(e, ref aiParams);
                    foreach (Entity e in BaddyManager.getInstance().getLiveList())
                    {
                        cow.ReactTo(e, ref aiParams);
                    }
                    cow.Update(gameTime, ref aiParams);
                }
            }
            herd.RemoveAll(Cow.notAlive);
        }
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {

            foreach (Cow cow in herd)
                cow.Draw(spriteBatch, gameTime);
        }

        /// <summary>
        /// Returns 0 rather than throwing when the list has not been created.
        /// </summary>
        public int GetSize()
        {
            if(herd != null)
                return herd.Count;
            return 0;
        }

        /// <summary>
        /// True as soon as any one cow is past x, not the whole herd.
        /// </summary>
        public bool beyondXLocation(int x)
        {
            foreach (Cow cow in herd)
            {
                if (cow.Location.X > x)
                    return true;
            }
            return false;
        }
        public void changeLocation(Vector2 loc)
        {
            foreach (Cow cow in herd)
            {
                cow.Location = cow.Location + loc;
            }

        }
        public void ResetHerd()
        {
            herd.Clear();
            herd.Capacity = herdSize;

            for (int i = 0; i < herdSize; i++)
            {
                Cow cow;
                Vector2 newDirection, newLocation;
                // randX lies in [-50, 50), scattering each cow horizontally around a column one
                // texture width right of x 640.
                float randX = ((float)(random.NextDouble() - .5f)) * 100;
                // Rows repeat every four cows: with herdSize 10 and a 32-pixel texture, y is 355,
                // 387, 419, 451 for i = 0..3, then starts again at i = 4.
                newLocation = new Vector2(640 + herdTex.Width + randX, 360 - herdSize / 2 + herdTex.Height * (i % 4));
                // Each component falls in [-0.5, 0.5) before Normalize turns it into a unit
                // heading.
                newDirection = new Vector2((float)random.NextDouble() - .5f, (float)random.NextDouble() - .5f);
                newDirection.Normalize();

                cow = new Cow(herdTex, newDirection, newLocation, speed);
                herd.Add(cow);
            }
        }
    }
}
