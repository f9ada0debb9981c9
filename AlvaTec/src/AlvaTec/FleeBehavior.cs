using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlvaTec
{
    /// <summary>
    /// Pushes an animal directly away from its reaction location and marks it as fleeing.
    /// </summary>
    public class FleeBehavior : Behavior
    {

        public FleeBehavior(Animal animal) :
            base(animal)
        {
        }

        public override void Update(Entity otherAnimal, AIParameters aiParams)
        {
            //reset the reaction to zero
            this.ResetReaction();

            Vector2 away = Vector2.Zero;
            if (Vector2.Dot(this.Entity.Location, this.Entity.ReactionLocation) >= -(Math.PI / 2))
            {
                //get direction that is opposite of the entity that we will be fleeing
                //away from
                ((Animal) this.Entity).Fleeing = true;
                this.reacted = true;
                away = this.Entity.Location - this.Entity.ReactionLocation;
                Vector2.Normalize(ref away, out away);
                // The direction is normalised, so the reaction's length equals perDangerWeight.
                // Example: entity at (10,0), danger at (0,0), weight 2 gives (2,0).
                this.reaction = aiParams.perDangerWeight * away;
            }
        }


    }
}
