/*
 * Pushes an animal away from its stored reaction location with a strength that falls linearly to
 * zero at separationDist.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AlvaTec
{
    class SeparationBehavior : Behavior
    {
        public SeparationBehavior(Animal animal) : base(animal) { }

        public override void Update(Entity otherAnimal, AIParameters aiParams)
        {
            this.ResetReaction();

            Vector2 repulseV = Vector2.Zero;
            float relativeInfluence = aiParams.perMemberWeight;

            // A distance of zero is excluded, so a zero vector is never normalized; with
            // perMemberWeight 1, separationDist 100 and distance 25, the push has length 0.75.
            if (this.Entity.ReactionDistance > 0 && this.Entity.ReactionDistance <= aiParams.separationDist)
            {
                repulseV = this.Entity.Location - this.Entity.ReactionLocation;
                Vector2.Normalize(ref repulseV, out repulseV);

                relativeInfluence = relativeInfluence * (1 - this.Entity.ReactionDistance / aiParams.separationDist);

                repulseV = relativeInfluence * repulseV;

                this.reacted = true;
                this.reaction += repulseV;

            }
        }


    }

}
