/*
 * Defines the base contract for background object managers, which update and draw their own
 * objects each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlvaTec.GameObjects
{
    abstract class AddBaseObject
    {
        #region Public methods

        // Update
        public abstract void Update(GameTime gameTime);

        // Draw
        public abstract void Draw(SpriteBatch spriteBatch, GameTime gameTime);

        #endregion
    }
}
