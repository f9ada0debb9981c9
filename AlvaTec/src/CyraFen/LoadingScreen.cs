using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using AlvaTec;

namespace CyraFen
{
    /// <summary>
    /// First takes every existing screen off, then polls LevelManager.Update each frame until it
    /// returns true. Then it replaces itself with screensToLoad.
    /// </summary>
    internal class LoadingScreen : GameScreen
    {
        private bool loadingIsSlow;
        private bool otherScreensAreGone;

        private GameScreen[] screensToLoad;

        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow, GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }



        /// <summary>
        /// screensToLoad may contain nulls; they are skipped when the screens are added.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow, params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager, loadingIsSlow, screensToLoad);
            screenManager.AddScreen(loadingScreen);
        }




        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If all of our previous screens have transitioned off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                // Called once per frame, so the load can span many frames. Only a true return ends
                // the loading screen.
                if (LevelManager.Update(gameTime))
                {
                    // This screen is removed before the target screens are added, so it never
                    // draws over them.
                    ScreenManager.RemoveScreen(this);

                    foreach (GameScreen screen in screensToLoad)
                    {
                        if (screen != null)
                        {
                            ScreenManager.AddScreen(screen);
                        }
                    }

                    // Once the load has finished, we use ResetElapsedTime to tell
                    // the game timing mechanism that we have just finished a very long frame,
                    // and that it should not try to catch up.
                    ScreenManager.Game.ResetElapsedTime();
                }
            }
        }


        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == CyraFen.ScreenState.Active) && (ScreenManager.GetScreens().Length == 1))
            {
                // Never cleared once set, so loading keeps being polled even if other screens are
                // added later.
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.Font;
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
                
                string message = "Loading";

                // Center the text in the viewport.
                Vector2 textSize = font.MeasureString(message);
                Vector2 textPosition = (viewportSize - textSize) / 2;

                // Alpha follows TransitionAlpha, so the text fades in over the 0.5 s transition-on
                // time.
                Color color = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);

                // Draw the text.
                spriteBatch.Begin();
                spriteBatch.DrawString(font, message, textPosition, color);
                spriteBatch.End();
            }
        }
    }
}
