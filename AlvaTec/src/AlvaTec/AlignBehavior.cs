/*
 * Steers toward another entity's heading: the reaction is that entity's Direction scaled by
 * perMemberWeight, and nothing when it is null.
 */
using Microsoft.Xna.Framework;

namespace AlvaTec
{
    class AlignBehavior : Behavior
    {
        public AlignBehavior(Animal animal) : base(animal) { }

        public override void Update(Entity otherAnimal, AIParameters aiParams)
        {
            ResetReaction();
            if (otherAnimal != null)
            {
                reacted = true;
                reaction = otherAnimal.Direction * aiParams.perMemberWeight;
            }
        }
    }
}
