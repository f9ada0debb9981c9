/*
 * Marks a reaction when the owning entity's location is within the detection distance of another
 * entity's location. ResetReaction runs first, so Reacted reflects only the latest check.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace AlvaTec
{
    /// <summary>
    /// Behaviour for killing off other animals.
    /// </summary>
    class DestroyBehavior : Behavior
    {

        public DestroyBehavior(Entity entity) : base(entity) { }

        public override void Update(Entity otherEntity, AIParameters aiParams)
        {
            this.ResetReaction();

            if (otherEntity != null)
            {
                if (Vector2.Distance(this.Entity.Location, otherEntity.Location) <= aiParams.detectionDist)
                {
                    this.reacted = true;
                }
            }
        }

    }
}
