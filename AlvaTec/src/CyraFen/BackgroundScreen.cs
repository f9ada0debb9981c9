/*
 * Draws the start-screen image across the whole viewport as a backdrop behind other screens,
 * fading it in and out with the screen transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CyraFen
{
    class BackgroundScreen :  GameScreen
    {
        ContentManager content;
        Texture2D backgroundTexture;

        public BackgroundScreen(){
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        
        public override void LoadContent()
        {
            // Creates its own ContentManager once, so Unload releases only what this screen
            // loaded.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backgroundTexture = content.Load<Texture2D>("startscreen");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Always passes false for coveredByOtherScreen, so the backdrop stays Active and
            // visible while other screens sit on top of it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            byte fade = TransitionAlpha;
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, null, null, null, null, AlvaTec.Camera2D.Instance.TitleSafeMatrix);  //using the title safe matrix so that we crop everything to fit on an old television

            // Tinting all three channels with TransitionAlpha scales the image from black at the
            // start of a transition to full color when active.
            spriteBatch.Draw(backgroundTexture, fullscreen,new Color(fade, fade, fade));
            
            spriteBatch.End();
        }
    }
}
