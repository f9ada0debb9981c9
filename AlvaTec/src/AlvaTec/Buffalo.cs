/*
 * Defines an enemy built the same way as Turtle. The marker sets its direction, speed and scale,
 * the sprite flips when heading left, and only Dynamite behaviors are registered. Destroying it
 * with a live, exploded stick of dynamite is worth 100 points instead of 50.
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
    class Buffalo : Baddy
    {
        public Buffalo(Animal template, MarkerBaddy baddy)
            : base(template, baddy)
        {
            this.entitytype = EntityType.Baddy;
            this.direction = baddy.Direction;
            this.moveSpeed = baddy.Speed;
            this.scale = baddy.Scale;

            this.alive = true;

            // Any leftward X flips the sprite horizontally.
            if (this.direction.X < 0) {
                SEffects = SpriteEffects.FlipHorizontally;
            }
        }

        public override void BuildBehaviors()
        {
            Behaviors d = new Behaviors();
            d.Add(new DestroyBehavior(this));

            // ReactTo indexes this dictionary by the other entity's type, which throws
            // KeyNotFoundException for anything but Dynamite within detection range.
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
                            // The break stops the remaining behaviors, and alive=false fails the
                            // outer test on later calls, so the 100 points are added only once.
                            if (d.Exploded && d.Alive && b is DestroyBehavior && b.Reacted)
                            {
                                score = 100;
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
