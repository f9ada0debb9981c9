/*
 * Game component that blacks out the parts of the viewport outside its title-safe area, drawing
 * four black bars from a one-pixel white texture tinted black.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlvaTec
{
    public class SafeAreaOverlay : DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private Texture2D dummyTexture;
        //Draw this component after everything else has been drawn.
        public SafeAreaOverlay(Game game)
            : base(game)
        {
            // Components with a lower DrawOrder draw first, so these bars cover whatever they drew
            // near the screen edges.
            this.DrawOrder = 1000;
        }

        protected override void LoadContent()
        {
        
            this.spriteBatch = new SpriteBatch(GraphicsDevice);

            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            // A single white pixel lets spriteBatch.Draw fill any rectangle with any tint colour.
            dummyTexture.SetData(new Color[] {Color.White } );
        }

        public override void Draw(GameTime gameTime)
        {
            //Get the size of the screen and margins.
            Viewport vp = GraphicsDevice.Viewport;
            Rectangle safeRectangle = vp.TitleSafeArea;
            int rightEdge = vp.X + vp.Width;
            int bottomEdge = vp.Y + vp.Height;

            // For a 1280x720 viewport at 0,0 with a safe area at 64,36 sized 1152x648, the side
            // bars are 64 wide and full height. The top and bottom bars are 36 tall and span only
            // the safe width, so no corner is covered twice.
            Rectangle leftRectangle = new Rectangle(
            vp.X, vp.Y, safeRectangle.X - vp.X, vp.Height);


            Rectangle rightRectangle = new Rectangle(
                safeRectangle.Right, vp.Y, rightEdge - safeRectangle.Right, vp.Height);


            Rectangle topRectangle = new Rectangle(
                safeRectangle.Left, vp.Y, safeRectangle.Width, safeRectangle.Top - vp.Y);


            Rectangle bottomRectangle = new Rectangle(
                safeRectangle.Left, safeRectangle.Bottom, safeRectangle.Width,
                                    bottomEdge - safeRectangle.Bottom);

            spriteBatch.Begin();

            spriteBatch.Draw(dummyTexture, leftRectangle, Color.Black);
            spriteBatch.Draw(dummyTexture, rightRectangle, Color.Black);
            spriteBatch.Draw(dummyTexture, topRectangle, Color.Black);
            spriteBatch.Draw(dummyTexture, bottomRectangle, Color.Black);
            spriteBatch.End();



        }
    }
}
