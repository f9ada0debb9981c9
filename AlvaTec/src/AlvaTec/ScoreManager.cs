/*
 * Shows floating point-award numbers that drift upward and fade out. A single lazily created
 * instance collects entries from addScore. Update ages and lifts each entry and removes it after
 * 750 ms, and Draw writes the rest with alpha proportional to their remaining time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace AlvaTec
{
    class ScoreManager
    {
        public class ScoreData
        {
            public string score;
            public Vector2 location;
            public float displayTime; // in milliseconds
            public bool done;

            public ScoreData(int score, Vector2 location) {
                this.score = "" + score;
                this.location = location;
                this.displayTime = DEFAULT_DISPLAY_TIME;
            }
        }


        List<ScoreData> dataList;
        static int DEFAULT_DISPLAY_TIME = 750; //in milliseconds

        static ScoreManager instance;

        public static ScoreManager getInstance() {
            if (instance == null) {
                instance = new ScoreManager();
            }
            return instance;
        }

        private ScoreManager() {
            dataList = new List<ScoreData>();
        }

        public void addScore(int score, Vector2 location) {
            dataList.Add(new ScoreData(score, location));
        }

        public void addScore(int score, float x, float y) {
            dataList.Add(new ScoreData(score, new Vector2(x, y)));
        }

        public void Update(GameTime gameTime) {
            float timeInMilliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            foreach (ScoreData d in dataList) {
                d.displayTime -= timeInMilliseconds;
                // Each entry rises 0.1 pixels per millisecond, so 75 pixels over a full 750 ms.
                d.location.Y -= timeInMilliseconds * .1f;
                if (d.displayTime <= 0) {
                    d.done = true;
                }
            }

            // Removal happens after the loop, because a List can't be changed while foreach
            // enumerates it.
            dataList.RemoveAll(d => d.done);
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime) {
            foreach (ScoreData d in dataList) {
                // This is the remaining fraction of the display time; halfway through, 375/750
                // gives an alpha of 127.
                float tranparency = d.displayTime / DEFAULT_DISPLAY_TIME;
                Color scoreColor = Color.White;
                scoreColor.A = (byte)(tranparency * scoreColor.A);
                spriteBatch.DrawString(CattleCrashers.Font, d.score, d.location, scoreColor);
            }
        }
    }
}
