/*
 * Credits screen built on the menu screen. Four blank entries pad the list so that Back, the only
 * entry with a handler, sits below them. Draw writes four fixed credit lines over the menu in the
 * shared screen-manager font, using the screen's transition alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CyraFen
{
    class AboutScreen : MenuScreen
    {
        ContentManager content;
        SpriteFont hudFont;

        public AboutScreen()
            : base("Credits")
        {
            MenuEntry backMenuEntry = new MenuEntry("Back");
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(new MenuEntry(string.Empty));
            MenuEntries.Add(new MenuEntry(string.Empty));
            MenuEntries.Add(new MenuEntry(string.Empty));
            MenuEntries.Add(new MenuEntry(string.Empty));
            MenuEntries.Add(backMenuEntry);

            // The selection starts on Back, the last entry, so confirming at once leaves the
            // screen.
            selectedEntry = MenuEntries.Count - 1;
        }

        public override void LoadContent()
        {
            // A separate content manager lets UnloadContent free this screen's assets without
            // touching the game's shared content.
            content = new ContentManager(ScreenManager.Game.Services, "Content");
            hudFont = content.Load<SpriteFont>("HUDFont");
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            SpriteBatch batch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            // The alpha follows the screen transition, so the credit text fades in and out
            // together with the menu entries.
            Color color = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);
            batch.Begin();
            batch.DrawString(font, "Programming: Jordan Rivers",new Vector2(380,400),color);
            batch.DrawString(font, "Art: Jordan Rivers", new Vector2(380, 440), color);
            batch.DrawString(font, "Design: Jordan & Casey Rivers", new Vector2(380, 480), color);
            batch.DrawString(font, "Music: Kevin MacLeod", new Vector2(380, 520), color);
            batch.End();
        }

        /// <summary>
        /// base.HandleInput is not called, so the only inputs handled are select and cancel, and
        /// nothing here moves the selection away from Back.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect)
            {
                OnSelectEntry(selectedEntry);
            }
            else if (input.MenuCancel)
            {
                OnCancel();
            }
        }

    }
}
