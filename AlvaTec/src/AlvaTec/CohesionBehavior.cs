/*
 * Steers an animal toward the location it is reacting to. The pull grows with the square of how
 * far that location lies beyond the separation distance.
 */
using System;

using Microsoft.Xna.Framework;

namespace AlvaTec
{
    class CohesionBehavior : Behavior
    {
        public CohesionBehavior(Animal animal)
            : base(animal)
        {
        }
        public override void Update(Entity otherAnimal, AIParameters aiParams)
        {
            ResetReaction();
            Vector2 weightedDir = Vector2.Zero;

            // Guide others towards you
            float weight = aiParams.perMemberWeight;
            // Example: separation 50, detection 250 and reaction distance 150 give a factor of
            // ((150-50)/200)^2 = 0.25 times perMemberWeight. At or inside separation distance
            // there is no reaction.
            if (Entity.ReactionDistance > 0 && Entity.ReactionDistance > aiParams.separationDist)
            {
                // Points from the animal toward ReactionLocation, normalized before the weight is
                // applied.
                weightedDir = -(Entity.Location - Entity.ReactionLocation);
                weightedDir.Normalize();
                weight *= (float)Math.Pow((Entity.ReactionDistance - aiParams.separationDist) / (aiParams.detectionDist - aiParams.separationDist), 2);
                weightedDir *= weight;
                reacted = true;
                reaction = weightedDir;
            }
        }
    }
}
