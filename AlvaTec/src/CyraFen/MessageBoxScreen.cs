#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace CyraFen
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D gradientTexture;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Accepted;
        public event EventHandler<EventArgs> Cancelled;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MessageBoxScreen(string message)
        {
            this.message = message;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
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

        #region Handle Input

        /// <summary>
        /// Select accepts the message box and cancel cancels it; either closes it.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect)
            {
                if (Accepted != null)
                    Accepted(this, EventArgs.Empty);

                ExitScreen();
            }
            else if (input.MenuCancel)
            {
                if (Cancelled != null)
                    Cancelled(this, EventArgs.Empty);

                ExitScreen();
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the message box over a darkened copy of the screens below, with the ok and cancel
        /// buttons beneath the message.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Texture2D buttonA = ScreenManager.ButtonA;
            Texture2D buttonB = ScreenManager.ButtonB;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself, and a row
            // below the message for the buttons.
            const int hPad = 32;
            const int vPad = 16;

            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - hPad,
                                                          (int)textPosition.Y - vPad,
                                                          (int)textSize.X + hPad * 2,
                                                          (int)textSize.Y + font.LineSpacing + vPad * 3);

            // Fade the popup alpha during transitions.
            Color color = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);

            Vector2 buttonPosition = new Vector2(textPosition.X, textPosition.Y + textSize.Y + vPad);
            Vector2 cancelPosition = new Vector2(textPosition.X + textSize.X / 2, buttonPosition.Y);

            spriteBatch.Begin();

            spriteBatch.Draw(gradientTexture, backgroundRectangle, color);

            spriteBatch.DrawString(font, message, textPosition, color);

            spriteBatch.Draw(buttonA, new Rectangle((int)buttonPosition.X, (int)buttonPosition.Y, font.LineSpacing, font.LineSpacing), color);
            spriteBatch.DrawString(font, "Ok", buttonPosition + new Vector2(font.LineSpacing + 8, 0), color);

            spriteBatch.Draw(buttonB, new Rectangle((int)cancelPosition.X, (int)cancelPosition.Y, font.LineSpacing, font.LineSpacing), color);
            spriteBatch.DrawString(font, "Cancel", cancelPosition + new Vector2(font.LineSpacing + 8, 0), color);

            spriteBatch.End();
        }

        #endregion
    }
}
