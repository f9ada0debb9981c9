/*
 * Popup shown after a round that counts the remaining bulls and cows into the saved score, one
 * animal per step of at least 150 ms: bulls first at 500 points each, then cows at 300. Draw shows
 * only the animals still to be counted, so the rows shrink as points are added. When both counts
 * reach zero a prompt appears, and select either loads the next level or, after the last level,
 * saves the high score, resets level and score and returns to the main menu. Both paths save the
 * game, clear the baddy lists, reset the camera and close the popup.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlvaTec;

namespace CyraFen
{
    class TallyScoreScreen : GameScreen
    {
        bool isTallyDone;
        int bulls;
        int cows;

        Texture2D bullTex;
        Texture2D cowTex;
        Texture2D gradientTexture;

        int timer;

        public TallyScoreScreen(AlvaTec.Herd bullHerd, AlvaTec.Herd cowHerd)
        {
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            // With no transition-off time, the popup is removed at once when it exits.
            TransitionOffTime = TimeSpan.FromSeconds(0);
            // The counts are copied here, so later changes to the herds do not affect the tally.
            bulls = bullHerd.GetSize();
            cows = cowHerd.GetSize();

        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            bullTex = content.Load<Texture2D>("sprites\\Bull");
            cowTex = content.Load<Texture2D>("sprites\\Cow");
            gradientTexture = content.Load<Texture2D>("gradient");
        }

        public override void HandleInput(InputState input)
        {

            // Input is ignored until the tally has finished, so the player cannot leave with the
            // score only partly counted.
            if (isTallyDone && input.MenuSelect)
            {
                StartRound();
            }
        }

        private void StartRound()
        {
                // Below TotalLevels the level advances by one; at or above it the run ends and the
                // game returns to the menu.
                if (LevelManager.SaveGameData.Level < LevelManager.TotalLevels)
                {
                    // advance to next level                        
                    LevelManager.SaveGameData.Level++;

                    LoadingScreen.Load(ScreenManager, false, new AlvaTec.CattleCrashers());
                }
                else
                {
                    // if no more levels, go back to main menu
                    AlvaTec.CattleCrashers.SaveHighScore();
                    
                    // Level and score are reset only after the high score has been saved, so the
                    // saved high score is the final one.
                    LevelManager.SaveGameData.Level = 1;
                    LevelManager.SaveGameData.Score = 0;

                    ScreenManager.AddScreen(new BackgroundScreen());
                    ScreenManager.AddScreen(new MainMenuScreen());
                }
                // Saved once the level is advanced or reset, so the next "Play Game" goes on
                // from here.
                LevelManager.SaveGame();
                // This runs on both paths, so the next level or the menu starts with no baddies
                // left over and the camera reset.
                BaddyManager.getInstance().clearLists();
                Camera2D.Instance.reset();

                ExitScreen();
 
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsScreenStateActive)
            {
                // With 16 ms frames the timer reaches 160 after ten frames, and the eleventh frame
                // counts one animal. Resetting to zero then drops the overshoot.
                if (timer < 150)
                {
                    timer += gameTime.ElapsedGameTime.Milliseconds;
                    return;
                }

                timer = 0;

                // For example, 2 bulls and 1 cow add 500, 500 and then 300, 1300 in total, and the
                // step after that sets isTallyDone.
                if (bulls > 0)
                {
                    LevelManager.SaveGameData.Score += 500;
                    bulls--;
                }
                else if(cows > 0)
                {
                    LevelManager.SaveGameData.Score += 300;
                    cows--;
                }
                else
                {
                    isTallyDone = true;
                }
            }
        }

        /// <summary>
        /// Draws the round tally.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Color color = new Color((byte)255, (byte)255, (byte)255,
                                            Math.Min((byte)255, TransitionAlpha));

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Rectangle titleSafeBounds = CyraFenGame.GraphicsDeviceManager.GraphicsDevice.Viewport.TitleSafeArea;

            spriteBatch.Begin();

            // The panel and the title use fixed pixel positions, while the animal rows and labels
            // are shifted down by the title-safe top.
            Rectangle destinationRectangle = new Rectangle(436, 184, 478, 382);

            spriteBatch.Draw(gradientTexture, destinationRectangle, color);

            int i;
            for (i = 0; i < bulls; i++)
            {
                // Each icon steps right by 0.45 of the texture height starting at x 575, so a bull
                // 100 pixels tall gives 45-pixel steps.
                spriteBatch.Draw(bullTex, new Vector2((i* bullTex.Height * .45f)+ 575, 250 + titleSafeBounds.Top), color);
            }

            for (i = 0; i < cows; i++)
            {
                spriteBatch.Draw(cowTex, new Vector2((i * cowTex.Height * .45f) + 575, 350 + titleSafeBounds.Top), color);
            }
            

            spriteBatch.DrawString(font, "Round Complete", new Vector2(550, 200), color);
            // Each label hides once its count reaches zero, matching its emptied row.
            if (bulls > 0)
            {
                spriteBatch.DrawString(font, "Bulls: ", new Vector2(470, 250+ titleSafeBounds.Top), color);
            }
            if (cows > 0)
            {
                spriteBatch.DrawString(font, "Cows: ", new Vector2(470, 350 + titleSafeBounds.Top), color);
            }
            
            if (isTallyDone)
            {
                Color pulseColor = Color.White;

                double time = gameTime.TotalGameTime.TotalSeconds;

                float pulsate = (float)Math.Sin(time * 6) + 1;

                float scale = 1 + pulsate * 0.025f;


                // The origin at offset and half a line height makes the text pulse around that
                // point, with a scale between 1 and 1.05. Adding offset to X cancels the origin
                // shift, so at scale 1 the text starts at x 470 or 475.
                int offset = (font.LineSpacing / 2) * 13;
                Vector2 origin = new Vector2(offset, font.LineSpacing / 2);
                if (LevelManager.SaveGameData.Level < LevelManager.TotalLevels)
                {
                    spriteBatch.DrawString(font, "Press A To Start Next Level", new Vector2(offset + 470, 360), pulseColor, 0, origin, scale, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.DrawString(font, "You Won! Press A To Exit", new Vector2(offset + 475, 360), pulseColor, 0, origin, scale, SpriteEffects.None, 0);
                }
                
            }

            spriteBatch.End();
        }
    }
}
