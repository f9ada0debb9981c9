/*
 * Steers herd cattle by blending steering reactions to nearby entities with the previous heading
 * and a random jitter. aiNewDir, aiNumSeen, frightFactor and herdFactor are shared: ReactTo adds
 * to them, Update reads them, and ResetThink zeroes them. They cover a single frame only when
 * ResetThink runs before each round of ReactTo calls. Update turns the sums into a new heading and
 * speed, then moves the cow inside a vertical band. ReactTo also collects a Bail that comes within
 * half the detection distance, for 150 points.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace AlvaTec
{
    class Cow : Animal
    {
        protected Random random;
        /// <summary>
        /// Holds the sum of behavior reactions gathered by ReactTo, until Update replaces it with
        /// the blended heading.
        /// </summary>
        private Vector2 aiNewDir;
        /// <summary>
        /// Counts the reactions summed into aiNewDir; Update divides the flock influence by it to
        /// average them.
        /// </summary>
        private int aiNumSeen;
        /// <summary>
        /// Counts reacting horses since ResetThink; any nonzero value lets speed climb toward
        /// maxMoveSpeed.
        /// </summary>
        private int herdFactor;
        /// <summary>
        /// Counts reacting baddies since ResetThink; it takes precedence over herdFactor and allows
        /// speed up to maxFrightMoveSpeed.
        /// </summary>
        private int frightFactor;
        protected float maxFrightMoveSpeed;


        public Cow(Texture2D theTex, Vector2 theDir, Vector2 theLoc, int speed)
            : base(theTex)
        {
            direction = theDir;
            direction.Normalize();

            location = theLoc;
            // This is integer division, so speed 10 starts the cow at 2, with caps of 10 normally
            // and 11 when frightened.
            this.moveSpeed = speed / 4;
            this.maxMoveSpeed = speed;
            this.maxFrightMoveSpeed = speed*1.1f;

            fleeing = false;

            // The generator is seeded from the location, so cows whose X and Y truncate to the
            // same sum get identical jitter sequences.
            random = new Random((int)theLoc.X + (int)theLoc.Y);

            entitytype = AlvaTec.EntityType.Cow;
            
        }

        public void Update(GameTime gameTime, ref AIParameters aiParams)
        {
            base.Update(gameTime);

            float t = (float)gameTime.ElapsedGameTime.TotalSeconds;

            //random direction changes for AI
            Vector2 aiRandomDir = Vector2.Zero;
            // Each axis is drawn from [-0.5, 0.5) and then normalized, giving a random unit
            // vector.
            aiRandomDir.X = (float)random.NextDouble() - 0.5f;
            aiRandomDir.Y = (float)random.NextDouble() - 0.5f;
            Vector2.Normalize(ref aiRandomDir, out aiRandomDir);
            
            //for AI influence
            if (aiNumSeen > 0)
            {
                // Averages the summed reactions. With three reactions and a flock influence of
                // 0.6, the sum is weighted by 0.2 and added to the old heading weighted by
                // moveInOldDirInfluence.
                aiNewDir = direction * aiParams.moveInOldDirInfluence + aiNewDir * (aiParams.moveInFlockDirInfluence / aiNumSeen);
            }
            else
            {
                aiNewDir = direction * aiParams.moveInOldDirInfluence;
            }

            //make the run faster if scared
            if (frightFactor > 0)
            {
                // While frightened, speed rises 50 per second (0.8 per 16 ms frame), capped at 1.1
                // times the constructor speed.
                moveSpeed += t*50;
                if (moveSpeed > maxFrightMoveSpeed) {
                    moveSpeed = maxFrightMoveSpeed;
                }
            }
            else if (herdFactor > 0)
            {
                moveSpeed += t * 100;
                if (moveSpeed > maxMoveSpeed) {
                    moveSpeed = maxMoveSpeed;
                }
            }
            else if (moveSpeed > 0)
            {
                // With neither fright nor herd contact, the cow slows by 2 per second while speed
                // is positive.
                moveSpeed -= t * 2;
            }
            //the random direction influence
            aiNewDir += aiRandomDir * aiParams.moveInRandomDirInfluence;
            // Normalizing after the jitter keeps direction at unit length, so moveSpeed alone sets
            // the step size.
            Vector2.Normalize(ref aiNewDir, out aiNewDir);
            direction = aiNewDir;


            // Move entity.
            if (direction.LengthSquared() > 0.01f)
            {
                Vector2 distance = (direction * moveSpeed) * t;
                this.location += distance;

                // With a 720 screen and a 64-pixel texture, maxHeight is 688, which keeps the cow
                // between 346 and 686. Hitting either limit reflects the vertical heading and
                // snaps the cow back inside.
                float maxHeight = DataCarrier.ScreenHeight - base.texture.Height / 2;


                if (base.location.Y < maxHeight / 2 + 2)
                {
                    direction.Y = -direction.Y;
                    base.location.Y = maxHeight / 2 + 2;
                }

                else if (base.location.Y > maxHeight - 2)
                {
                    direction.Y = -direction.Y;
                    base.location.Y = maxHeight - 2;
                }
            }

        }

        /// <summary>
        /// Horses and baddies trigger fleeing, and other cows trigger the three flocking rules.
        /// Dynamite gets an empty list, so ReactTo's lookup succeeds without running anything.
        /// </summary>
        public override void BuildBehaviors()
        {
            Behaviors d = new Behaviors();
            d.Add(new FleeBehavior(this));
            behaviors.Add(AlvaTec.EntityType.Horse, d);

            d = new Behaviors();
            behaviors.Add(AlvaTec.EntityType.Dynamite, d);

            d = new Behaviors();
            d.Add(new FleeBehavior(this));
            behaviors.Add(AlvaTec.EntityType.Baddy, d);

            d = new Behaviors();
            d.Add(new AlignBehavior(this));
            d.Add(new CohesionBehavior(this));
            d.Add(new SeparationBehavior(this));
            behaviors.Add(AlvaTec.EntityType.Cow, d);
        }

        /// <summary>
        /// Clears everything ReactTo accumulates for the next round of reactions.
        /// </summary>
        public void ResetThink()
        {
            this.Fleeing = false;
            aiNewDir = Vector2.Zero;
            aiNumSeen = 0;
            this.frightFactor = 0;
            this.herdFactor = 0;
            this.reactionDistance = 0;
            this.reactionLocation = Vector2.Zero;
        }

        public override void ReactTo(Entity otherEntity, ref AIParameters AIparams)
        {
            if (otherEntity != null)
            {
                Vector2 dest = otherEntity.Location;
                ClosestLocation(ref location, ref dest, out reactionLocation);
                reactionDistance = Vector2.Distance(location, reactionLocation);

                if (reactionDistance < AIparams.detectionDist)//they can see
                {
                    if (otherEntity.Alive) {//can't react to a dead thing
                        // A live Bail within half the detection distance is collected. 150 points
                        // go to the save data and the floating display, and the bail is marked
                        // dead so the Alive test skips it afterwards.
                        if (otherEntity is Bail && reactionDistance < AIparams.detectionDist / 2)
                        {
                            int bailScore = 150;
                            LevelManager.SaveGameData.Score += bailScore;
                            ScoreManager.getInstance().addScore(bailScore, otherEntity.Location.X - otherEntity.Texture.Width / 2, otherEntity.Location.Y);
                            otherEntity.Alive = false;
                        }
                    }

                    


                    Behaviors otherBehaviors = behaviors[otherEntity.EntityType];
                    foreach (Behavior b in otherBehaviors)
                    {
                        b.Update(otherEntity, AIparams);
                        if (otherEntity is Dynamite)
                        {
                            Dynamite d = (Dynamite)otherEntity;
                            if (d.Exploded && d.Alive)
                            {
                                if (b is DestroyBehavior && b.Reacted)
                                {
                                    alive = false;
                                    break;
                                }
                                else
                                {
                                    frightFactor++;
                                }

                            }

                        }
                        // Only reactions to active entities count. A Bail ends processing without
                        // adding its reaction; baddies raise frightFactor and horses raise
                        // herdFactor. Every other reaction is then added to aiNewDir and counted.
                        if (b.Reacted && otherEntity.IsActive())
                        {

                            if (otherEntity is Bail)
                            {
                                return;
                            }
                            else if (otherEntity.EntityType.Equals(EntityType.Baddy))
                            {
                                frightFactor++;
                            }
                            else if (otherEntity is Horse)
                            {
                                herdFactor++;
                            }

                            this.aiNewDir += b.Reaction;
                            this.aiNumSeen++;
                        }
                    }
                }

            }
        }

        private static Vector2 ChangeDirection(Vector2 oldDir, Vector2 newDir, float maxTurnRadians)
        {
            float oldRadians = (float)Math.Atan2(oldDir.Y, oldDir.X);
            float newRadians = (float)Math.Atan2(newDir.Y, newDir.X);

            float clamped = MathHelper.Clamp(newRadians,
                                               WrapAngle(oldRadians - maxTurnRadians),
                                               WrapAngle(oldRadians + maxTurnRadians));

            return new Vector2((float)Math.Cos(clamped), (float)Math.Sin(clamped));
        }

        private static float WrapAngle(float radians)
        {
            // Shifts the angle by whole turns into [-π, π], e.g. 4 radians becomes 4 - 2π ≈ -2.28.
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }
    }
}
