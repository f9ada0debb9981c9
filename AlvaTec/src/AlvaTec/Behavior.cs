/*
 * Abstract base for steering behaviors: Update computes a reaction vector against one other
 * entity, exposed through Reaction and Reacted, and ResetReaction clears both.
 */
using Microsoft.Xna.Framework;

namespace AlvaTec
{
    public abstract class Behavior
    {
        private Entity entity;
        protected Vector2 reaction;
        protected bool reacted;

        public abstract void Update(Entity otherEntity, AIParameters aiParams);

        public Entity Entity
        {
            get { return entity; }
            set { entity = value; }
        }

        public Vector2 Reaction
        {
            get { return reaction; }
        }

        public bool Reacted
        {
            get { return reacted; }
        }

        protected Behavior(Entity entity)
        {
            this.entity = entity;
        }

        /// <summary>
        /// Subclasses call this first in Update so an earlier call's vector never carries over when
        /// the current entity draws no reaction.
        /// </summary>
        protected void ResetReaction()
        {
            reacted = false;
            reaction = Vector2.Zero;
        }
    }
}
