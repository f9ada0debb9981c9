/*
 * Enemy set up from its level marker that moves with the base movement, reverses vertically past a
 * screen-height fraction, sways sideways along a curve only while drawn, and dies to exploding
 * dynamite for 200 points. Update advances the curve clock and checks the reversal. Draw applies
 * the curve offset and then removes it. ReactTo runs the dynamite behaviors built in
 * BuildBehaviors when the other entity is close enough.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace AlvaTec
{
    class Bat : Baddy
    {
        private float pathCount;
        private MarkerBaddy baddy;
       
        public Bat(Animal template, MarkerBaddy baddy)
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

            // Cast before dividing, so a 16 ms frame adds 0.016 rather than 0.
            float elapsed = (float)gameTime.ElapsedGameTime.Milliseconds / 1000;
            pathCount += elapsed;

            // ReverseAt is a fraction of screen height, and a value of 0 or less disables it; with
            // 0.8 on a 480-pixel screen, the Y direction is negated on every Update while Y
            // exceeds 384.
            if (baddy.ReverseAt > 0)
            {
                if ((location.Y / DataCarrier.ScreenHeight) > baddy.ReverseAt)
                {
                    direction.Y = -direction.Y;
                }
            }
            
        }

        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // The curve offset is subtracted for drawing and added back afterwards, so location
            // stays on the unswayed path; at pathCount 0.5 the curve is read at 50.
            location.X += -path.Evaluate(MathHelper.Lerp(0, 100, pathCount));
            base.Draw(spriteBatch, gameTime);
            location.X += path.Evaluate(MathHelper.Lerp(0, 100, pathCount));
        }

        /// <summary>
        /// This override registers behaviors only for Dynamite.
        /// </summary>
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

                // Kept on the entity, where behaviors such as SeparationBehavior read it.
                this.reactionDistance = Vector2.Distance(this.location, this.reactionLocation);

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
                                        // Scoring happens once: alive is cleared so the check
                                        // above rejects later calls, and break ends this loop.
                                        this.score = 200;
                                        LevelManager.SaveGameData.Score += score;

                                        ScoreManager.getInstance().addScore(score, this.location.X - this.texture.Width / 2, this.location.Y);
                                        this.alive = false;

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
