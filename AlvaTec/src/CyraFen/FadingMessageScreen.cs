using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CyraFen
{
    /// <summary>
    /// An overlay screen that displays a message to the user and then fades out.
    /// </summary>
    class FadingMessageScreen : GameScreen
    {

        string message;

        Texture2D gradientTexture;

        bool fade;

        #region Initialization


        /// <summary>
        /// Constructor using the default transition times.
        /// </summary>
        public FadingMessageScreen(string message, bool fade)
        {
            this.fade = fade;
            this.message = message;

            // As an overlay, the screens beneath keep drawing while the message shows.
            IsOverlay = true;

            // Defaults: half a second to appear, two seconds to fade out.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);


        }
        public FadingMessageScreen(string message, bool fade, float enterTime, float exitTime)
        {
            this.fade = fade;
            this.message = message;

            IsOverlay = true;

            TransitionOnTime = TimeSpan.FromSeconds(enterTime);
            TransitionOffTime = TimeSpan.FromSeconds(exitTime);


        }

        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            gradientTexture = content.Load<Texture2D>("gradient");

        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the message, exiting as soon as it has fully appeared.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Exit is requested as soon as the screen is active, so the message is visible only
            // while it fades in and while it fades out over TransitionOffTime.
            if (IsScreenStateActive)
                ExitScreen();
        }


        /// <summary>
        /// Draws the message.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            if (fade == true)
            {
                // Dims the scene to two thirds of the transition alpha: a TransitionAlpha of 255
                // gives 170.
                ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            }

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            // Example: a 1280-wide viewport and a 400-wide string give x = 440.
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // Text alpha follows the transition, so the text fades in and out along with the
            // dimming.
            Color messageColor = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);
            spriteBatch.Begin();

            // Draw message text.
            spriteBatch.DrawString(font, this.message, textPosition, messageColor);

            spriteBatch.End();

        }
        #endregion
    }
}
