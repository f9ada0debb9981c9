/*
 * Title prompt with one menu entry. On a select press it records which gamepad pressed A or Start
 * as the first player, then fires the entry. The entry loads high scores, starts the start-screen
 * song, and swaps this screen for the main menu. Draw slides the entry in from above and out
 * downward as the transition runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using AlvaTec;

namespace CyraFen
{
    class PressStartScreen : MenuScreen
    {
        public PressStartScreen()
            : base("")
        {

            // Create our menu entries.
            MenuEntry pressStartEntry = new MenuEntry("[Press Start]");

            pressStartEntry.Selected += PlayGameMenuEntrySelected;
                        
            MenuEntries.Add(pressStartEntry);
        }

        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect)
            {
                // Checks pads One through Four in order and keeps the first with a new A or Start
                // press; if none matches, playerIndex1 keeps its earlier value.
                for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
                    if (input.IsNewButtonPress(Buttons.A, i) || input.IsNewButtonPress(Buttons.Start, i))
                    {
                        LevelManager.playerIndex1 = i;
                        input.setPlayerIndex(LevelManager.playerIndex1);
                        break;
                    }
                // The entry is fired whether or not a pad was matched.
                OnSelectEntry(selectedEntry);
            }
        }

        void PlayGameMenuEntrySelected(object sender, EventArgs e)
        {

            LevelManager.LoadHighScores();
            AlvaTec.SoundManager.getInstance().playSong(MyDataTypes.SongName.StartScreen, false);
            // The main menu is added before this screen is removed.
            ScreenManager.AddScreen(new MainMenuScreen());
            ScreenManager.RemoveScreen(this);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Vector2 position = new Vector2(500, 440);

            // Adjust the position slightly based on the selection offset.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == CyraFen.ScreenState.TransitionOn)
                position.Y -= transitionOffset * 256;
            else
                position.Y += transitionOffset * 512;


            // Draw each menu entry in turn.
            spriteBatch.Begin();

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntry menuEntry = MenuEntries[i];

                // Shown as selected only while this screen is active.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                position.Y += menuEntry.GetHeight(this);
            }

            spriteBatch.End();
        }
    }
}
