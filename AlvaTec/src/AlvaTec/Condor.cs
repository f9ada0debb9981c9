/*
 * Enemy whose direction, speed and scale come from its level marker. It reverses vertically past a
 * screen-height fraction, is drawn offset sideways along a curve, and is removed by exploding
 * dynamite for 200 points. Update accumulates the curve clock before checking the reversal, and
 * Draw shifts by the curve value around the base draw. ReactTo measures the distance to the other
 * entity and runs the behaviors that BuildBehaviors registered for its type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;


namespace AlvaTec
{
    class Condor : Baddy
    {
        private float pathCount;
        private MarkerBaddy baddy;
       
        public Condor(Animal template, MarkerBaddy baddy)
            : base(template, baddy)
        {

            this.entitytype = AlvaTec.EntityType.Baddy;
            this.direction = baddy.Direction;
            this.moveSpeed = baddy.Speed;
            this.scale = baddy.Scale;
            this.alive = true;
            this.baddy = baddy;
            // if the animal is going left during the levels...flip the image around
            if (direction.X < 0)
                SEffects = SpriteEffects.FlipHorizontally;

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Milliseconds is cast to float first, so a 20 ms frame adds 0.02 seconds.
            float elapsed = (float)gameTime.ElapsedGameTime.Milliseconds / 1000;
            pathCount += elapsed;

            // test for screen height
            if (baddy.ReverseAt > 0)
            {
                // Y divided by screen height is compared as a fraction: with ReverseAt 0.9 and a
                // 600-pixel screen, the sign of direction.Y flips on each Update while Y is over
                // 540.
                if ((location.Y / DataCarrier.ScreenHeight) > baddy.ReverseAt)
                {
                    this.direction.Y = -direction.Y;
                }
            }
            
            
            
        }

        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Lerp(0, 100, t) equals 100t, so after 0.3 seconds the curve is read at 30; the
            // offset is undone after drawing, so movement and collision use the unshifted
            // location.
            location.X += -path.Evaluate(MathHelper.Lerp(0, 100, this.pathCount));
            base.Draw(spriteBatch, gameTime);
            location.X += path.Evaluate(MathHelper.Lerp(0, 100, this.pathCount));
        }

        public override void BuildBehaviors()
        {
            Behaviors dynamiteBehaviors = new Behaviors();
            dynamiteBehaviors.Add(new DestroyBehavior(this));

            this.behaviors.Add(EntityType.Dynamite, dynamiteBehaviors);
        }
        public override void ReactTo(Entity otherEntity,ref AIParameters AIparams)
        {
            if (otherEntity != null)
            {
                Vector2 sepLocation = otherEntity.Location;

                ClosestLocation(ref this.location, ref sepLocation, out this.reactionLocation);

                this.reactionDistance = Vector2.Distance(this.location, this.reactionLocation);

                // A dead condor skips its behaviors entirely.
                if (this.reactionDistance < AIparams.detectionDist && this.alive == true)
                {
                    Behaviors entityBehaviors = behaviors[otherEntity.EntityType];
                    foreach (Behavior behavior in entityBehaviors)
                    {
                        behavior.Update(otherEntity, AIparams);

                        if (otherEntity is Dynamite)
                        {
                            Dynamite dynaTemp = (Dynamite)otherEntity;
                            if (dynaTemp.Exploded == true && dynaTemp.Alive == true)
                            {
                                if (behavior is DestroyBehavior)
                                {
                                    if (behavior.Reacted == true)
                                    {
                                        this.score = 200;
                                        LevelManager.SaveGameData.Score += score;

                                        // The score popup is placed half a texture width left of
                                        // the location.
                                        ScoreManager.getInstance().addScore(score, this.location.X - this.texture.Width / 2, this.location.Y);
                                        this.alive = false;

                                        // Stops running the remaining behaviors once the condor
                                        // has died.
                                        break;
                                    }
                                }
                            }
                        }

                    }

                }
            }
        }




    }
}
