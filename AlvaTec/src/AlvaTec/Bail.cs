using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace AlvaTec
{
    /// <summary>
    /// A hay bale placed from level marker data. It has no behaviors of its own: cows that reach
    /// it eat it.
    /// </summary>
    class Bail : Baddy
    {
        public Bail(Animal template, MarkerBaddy baddy)
            : base(template, baddy)
        {
            this.entitytype = EntityType.Baddy;
            this.direction = baddy.Direction;
            this.moveSpeed = baddy.Speed;
            this.scale = baddy.Scale;
            this.alive = true;

            if (this.direction.X < 0) {
                SEffects = SpriteEffects.FlipHorizontally;
            }
        }
    }
}
