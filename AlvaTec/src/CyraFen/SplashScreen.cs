/*
 * Shows the first splash image. Its transition on takes 2 s; it exits as soon as it becomes active
 * and fades out over 0.5 s. Unloading its content adds the background and press-start screens,
 * which chains into the title.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Xml.Serialization;

namespace CyraFen
{
    class SplashScreen : GameScreen
    {
        
        //UI Textures
        private Texture2D splash;

        public SplashScreen()
        {
            

            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            splash = content.Load<Texture2D>("splash");
        }

        /// <summary>
        /// The next screens are added only here, so they appear once the splash has been unloaded.
        /// </summary>
        public override void UnloadContent()
        {
            base.UnloadContent();
            ScreenManager.AddScreen(new BackgroundScreen());
            ScreenManager.AddScreen(new PressStartScreen());
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Exiting as soon as it is active means the splash shows only for the duration of its
            // transitions.
            if (IsScreenStateActive)
                ExitScreen();


        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            Color tintColor;

            // Only the fade-out changes the tint; during transition on the image is drawn fully
            // opaque.
            if (ScreenState == ScreenState.TransitionOff)
                tintColor = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);
            else
                tintColor = Color.White;


            spriteBatch.Draw(splash, new Vector2(0, 0), tintColor);


            spriteBatch.End();
        }


    }
}
