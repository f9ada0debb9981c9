/*
 * Defines level enemies built from an Animal template plus a MarkerBaddy record, which move in a
 * straight line and die when exploded dynamite reaches them. The Baddy constructor places each one
 * by entry side, entry time and screen position, and the Turtle constructor takes direction, speed
 * and scale from the same marker. Each frame Update moves the enemy and marks it dead once the
 * camera no longer sees it. ReactTo runs the Dynamite behaviors and awards 50 points on a
 * destroying hit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using AlvaTec;
using MyDataTypes;

namespace AlvaTec
{
    class Baddy : Animal
    {
        protected int score;
        /// <summary>
        /// Set by the constructor from the entry side, and left at Vector2.Zero when the side
        /// matches no case.
        /// </summary>
        protected Vector2 entryPoint;

        public int Score {
            get { return score; }
            set { score = value; }
        }

        public Vector2 EntryPoint {
            get { return entryPoint; }
            set { entryPoint = value; }
        }

        public Baddy(Animal template, MarkerBaddy baddyData)
            : base(template)
        {
            // Entry time scales the level length into a horizontal offset, e.g. DistanceToWin
            // 10000 and EntryTime 0.25 give 2500. North and South add ScreenPosition times the
            // screen width, so 0.5 of 1280 adds 640. East and West sit at the far or near edge,
            // with ScreenPosition spread down the screen height instead.
            float offSet = LevelManager.DistanceToWin * baddyData.EntryTime;
            switch (baddyData.ScreenEntry) {
                case Cardinal.North:
                    this.location = new Vector2(offSet + MathHelper.Lerp(0f, DataCarrier.ScreenWidth, baddyData.ScreenPosition), 0f);
                    this.entryPoint = new Vector2(offSet - (template.Texture.Width / 2), DataCarrier.ScreenHeight / 2);
                    break;
                case Cardinal.South:
                    this.location = new Vector2(offSet + MathHelper.Lerp(0f, DataCarrier.ScreenWidth, baddyData.ScreenPosition), DataCarrier.ScreenHeight);
                    this.entryPoint = new Vector2(offSet - (template.Texture.Width / 2), DataCarrier.ScreenHeight / 2);
                    break;
                case Cardinal.East:
                    this.location = new Vector2(offSet + DataCarrier.ScreenWidth, MathHelper.Lerp(0f, DataCarrier.ScreenHeight, baddyData.ScreenPosition));
                    this.entryPoint = new Vector2(offSet - (template.Texture.Width / 2), DataCarrier.ScreenHeight / 2);
                    break;
                case Cardinal.West:
                    this.location = new Vector2(offSet, MathHelper.Lerp(0f, DataCarrier.ScreenHeight, baddyData.ScreenPosition));
                    this.entryPoint = new Vector2(offSet + (template.Texture.Width / 2), DataCarrier.ScreenHeight / 2);
                    break;
                // Any other side keeps the location copied from the template.
                default:
                    break;
            }


        }

        public override void Update(GameTime gameTime)
        {
            // This is the millisecond component of the frame time. For any frame under a second it
            // equals the frame length, e.g. 16 ms gives 0.016 s.
            float t = gameTime.ElapsedGameTime.Milliseconds / 1000f;
            Vector2 distance = (this.direction * this.moveSpeed) * t;
            this.location += distance;
            // Leaving the camera view counts as death; Animal.Draw then fades the enemy out and
            // sets Remove.
            if (!Camera2D.Instance.onScreen(this)) {
                alive = false;
            }

        }

    }

    internal class Turtle : Baddy
    {
        public Turtle(Animal template, MarkerBaddy baddy)
            : base(template, baddy)
        {
            this.entitytype = EntityType.Baddy;
            this.direction = baddy.Direction;
            this.moveSpeed = baddy.Speed;
            this.scale = baddy.Scale;
            this.alive = true;


            // Any leftward X flips the sprite horizontally; zero or rightward X draws the texture
            // as it is.
            if (this.direction.X < 0) {
                SEffects = SpriteEffects.FlipHorizontally;
            }

        }

        public override void BuildBehaviors()
        {
            Behaviors d = new Behaviors();
            d.Add(new DestroyBehavior(this));

            // Dynamite is the only key, so ReactTo's indexer throws KeyNotFoundException for any
            // other entity type within detection range.
            behaviors.Add(AlvaTec.EntityType.Dynamite, d);

        }

        public override void ReactTo(Entity otherEntity, ref AIParameters AIparams)
        {
            if (otherEntity != null)
            {
                Vector2 dest = otherEntity.Location;
                ClosestLocation(ref location, ref dest, out reactionLocation);
                reactionDistance = Vector2.Distance(location, reactionLocation);

                if (reactionDistance < AIparams.detectionDist && alive)//they can see
                {
                    Behaviors otherBehaviors = behaviors[otherEntity.EntityType];
                    foreach (Behavior b in otherBehaviors)
                    {
                        b.Update(otherEntity, AIparams);
                        if (otherEntity is Dynamite)
                        {
                            Dynamite d = (Dynamite)otherEntity;
                            // The dynamite must be exploded and still alive, and this behavior
                            // must be a DestroyBehavior that reacted. Clearing alive makes the
                            // alive test above fail on later calls, so the 50 points go to the
                            // save data and the floating display once per Turtle.
                            if (d.Exploded && d.Alive && b is DestroyBehavior && b.Reacted)
                            {
                                score = 50;
                                LevelManager.SaveGameData.Score += score;
                                ScoreManager.getInstance().addScore(score, this.location.X - this.texture.Width / 2, this.location.Y);
                                alive = false;
                                break;
                            }

                        }
                    }
                }
            }
        }
    }
}
