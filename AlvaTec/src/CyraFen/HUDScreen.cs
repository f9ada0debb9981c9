/*
 * Overlay that draws the HUD bar: the background, a progress marker, one small icon per member of
 * each herd, and the centered score. Everything is shifted down by the title-safe area's top. Herd
 * sizes are read every frame from the herds given to the constructor.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using CyraFen;

using AlvaTec;

namespace CyraFen
{
    class HUDScreen : GameScreen
    {
        private Texture2D hud;
        private Texture2D smallBull;
        private Texture2D smallCow;
        private Herd bullHerd;
        private Herd cowHerd;

        public HUDScreen(ref Herd bullHerd, ref Herd cowHerd)
        {

            this.bullHerd = bullHerd;
            this.cowHerd = cowHerd;

            // Drawn over other screens and appears and leaves without transition time.
            IsOverlay = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);

        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            hud = content.Load<Texture2D>("sprites\\hud");
            smallBull = content.Load<Texture2D>("sprites\\smallBull");
            smallCow = content.Load<Texture2D>("sprites\\smallCow");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {


            // Call base version.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);


        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Measured so the score text can be centered on x = 785.
            Vector2 size = font.MeasureString(LevelManager.SaveGameData.Score.ToString());
            


            Rectangle titleSafeArea = CyraFenGame.GraphicsDeviceManager.GraphicsDevice.Viewport.TitleSafeArea;


            spriteBatch.Begin();

            spriteBatch.Draw(hud, new Vector2(0.0f, titleSafeArea.Top), Color.White);
            // The marker X runs from 570 to 675 by the fraction westScreenEdge / DistanceToWin;
            // halfway gives 622.5. MathHelper.Lerp does not clamp, so past that distance the
            // marker keeps moving right.
            spriteBatch.Draw(smallBull, new Vector2(MathHelper.Lerp(570f,675f,Camera2D.Instance.westScreenEdge() / LevelManager.DistanceToWin), 25 + titleSafeArea.Top), Color.White);

            if (bullHerd != null)
            {
                // Icons start at x = 425 and are spaced by 0.45 times the icon height; bulls sit
                // at y 40 and cows at y 15.
                for (int i = 0; i < bullHerd.GetSize(); i++)
                    spriteBatch.Draw(smallBull, new Vector2(i * smallBull.Height * 0.45f + 425, 40 + titleSafeArea.Top), Color.White);
            }

            if (cowHerd != null)
            {
                for (int i = 0; i < cowHerd.GetSize(); i++)
                    spriteBatch.Draw(smallCow, new Vector2(i * smallCow.Height * 0.45f + 425, 15 + titleSafeArea.Top), Color.White);
            }



            //Current score text
            spriteBatch.DrawString(font, "" + LevelManager.SaveGameData.Score ,new Vector2(785 - size.X/2,20 + titleSafeArea.Top), Color.White);

            spriteBatch.End();
        }

    }
}
