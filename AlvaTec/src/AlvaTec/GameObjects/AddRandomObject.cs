/*
 * Scatters random scenery ahead of the camera and drops it once it has scrolled past. Update
 * counts down a per-call timer; at zero it clones up to RANDOM_OBJECTS_MAX random templates and
 * places them beyond the right edge. It then prunes clones that were seen and have left the
 * screen. Draw renders only the current clones.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace AlvaTec.GameObjects
{
    class AddRandomObject : AddBaseObject
    {
        public static int RANDOM_OBJECTS_MAX = 4;

        #region Properties

        // Random
        private Random random = new Random();
        private int gameHeight;
        private int gameWidth;
        private int timer;
        private List<GameObject> gameObjects;
        private List<GameObject> currentObjects;

        #endregion

        #region Public Methods
        public AddRandomObject(List<GameObject> gameObjects, int screenHeight, int screenWidth) {
            currentObjects = new List<GameObject>();
            gameHeight = screenHeight;
            gameWidth = screenWidth;
            timer = 0;
            this.gameObjects = gameObjects;
        }

        // Update
        public override void Update(GameTime gameTime)
        {

            if (timer == 0) {
                timer = random.Next(500, 800);
                // random.Next(5) yields 0 to 4 objects per spawn, and the template list must be
                // non-empty whenever the count is above zero.
                for (int i = 0, count = random.Next(RANDOM_OBJECTS_MAX + 1); i < count; i++) {
                    GameObject newObject = new GameObject(gameObjects[random.Next(0, gameObjects.Count)]);
                    // X lands 0 to 149 units past the screen width plus one texture width,
                    // corrected by the camera's X translation. Y ranges from height/1.8 up to the
                    // bottom minus the texture, e.g. 400 to 653 for a 720 screen and a 64-pixel
                    // texture.
                    newObject.Location = new Vector2(random.Next(0, 150) + gameWidth + newObject.Texture.Width - Camera2D.Instance.Matrix.Translation.X, random.Next((int)(gameHeight / 1.8), gameHeight - newObject.Texture.Height - 2));
                    currentObjects.Add(newObject);
                }
            }

            timer--;

            currentObjects.RemoveAll(go => {
                // Clones start off screen, so one is removed only after it has been seen once and
                // then left view.
                if (!Camera2D.Instance.onScreen(go))
                {
                    if (go.BeenOnScreen)
                    {
                        return true;
                    }
                }
                else {
                    go.BeenOnScreen = true;
                }
                return false;

            });


        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            foreach (GameObject o in currentObjects) {
                o.Draw(spriteBatch, gameTime);
            }
        }

        #endregion
    }
}
