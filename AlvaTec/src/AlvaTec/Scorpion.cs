/*
 * Enemy whose BuildBehaviors adds a single destroy behavior under the dynamite entity type. When
 * dynamite within detection distance has exploded while still alive and that behavior reacted, the
 * scorpion adds 100 points to the saved score, queues a score popup and marks itself dead. The
 * sprite is flipped when the configured direction points left.
 */
using CMultiDict = System.Collections.Generic.Dictionary<AlvaTec.EntityType, AlvaTec.Behaviors>;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlvaTec
{
    class Scorpion : Baddy
    {
        public Scorpion(Animal template, MyDataTypes.MarkerBaddy baddy)
            : base(template, baddy)
        {
            entitytype = EntityType.Baddy;

            //ADDITIONAL PROPERTIES
            this.direction = baddy.Direction;
            this.moveSpeed = baddy.Speed;
            this.scale = baddy.Scale;

            alive = true;

            // A negative X direction flips the sprite horizontally; zero or positive X keeps the
            // default facing.
            if (direction.X < 0)
            {
                SEffects = SpriteEffects.FlipHorizontally;
            }

        }

        public override void BuildBehaviors()
        {
            //ANIMAL BEHAVIOR INTERACTIONS
            Behaviors dynamiteBehaviors = new Behaviors();
            dynamiteBehaviors.Add(new DestroyBehavior(this));
            behaviors.Add(EntityType.Dynamite, dynamiteBehaviors);
        }

        public override void ReactTo(Entity otherEntity, ref AIParameters AIparams)
        {
            if (otherEntity != null)
            {
                Vector2 otherLocation = otherEntity.Location;
                // Distance is measured to the point that ClosestLocation returns rather than
                // straight to the other entity's location.
                this.ClosestLocation(ref location, ref otherLocation, out reactionLocation);
                reactionDistance = Vector2.Distance(location, reactionLocation);

                if (reactionDistance < AIparams.detectionDist && this.alive == true)
                {
                    // The other entity's type must have an entry in behaviors, and BuildBehaviors
                    // here fills in only the dynamite entry.
                    Behaviors behave = behaviors[otherEntity.EntityType];
                    foreach (Behavior behavior in behave)
                    {
                        behavior.Update(otherEntity, AIparams);

                        if (otherEntity is Dynamite)
                        {
                            Dynamite dyn = (Dynamite)otherEntity;

                            //if the dynamite goes off the scorpion will be destroyed
                            if (dyn.Exploded && dyn.Alive && behavior is DestroyBehavior && behavior.Reacted)
                            {
                                // The score field is set to 100 before it is added, so each kill
                                // adds exactly 100, and the popup is placed half a texture width
                                // to the left of the scorpion.
                                score = 100;
                                //Increment player score by score value and update lable
                                LevelManager.SaveGameData.Score += score;

                                //Add a scorePopup to score manager
                                ScoreManager.getInstance().addScore(score, location.X - texture.Width / 2, location.Y);

                                // Clearing alive makes later calls fail the alive check, so the
                                // points are awarded only once, and break leaves the behavior
                                // loop.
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
