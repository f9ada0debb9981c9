using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AlvaTec;

namespace AlvaTec.GameObjects
{
    /// <summary>
    /// Creates a random moving object in the foreground of the game scene,
    /// picked from a list of foreground props and spawned according to distance travelled.
    /// </summary>
    class AddMovingObject : AddBaseObject
    {
        
        private int gameHeight, gameWidth;
        private int speed;
        private int distance;
        private List<GameObject> gameObjects;
        private List<GameObject> currentObjects;


        Random random = new Random();

        public AddMovingObject(List<GameObject> gameObjects, int screenHeight, int screenWidth, int speed, int distance)
        {
            // list to keep track of the current object
            currentObjects = new List<GameObject>();
            // game window height
            gameHeight = screenHeight;
            // game window width
            gameWidth = screenWidth;
            // collection of gameobjects loaded from ".xnb" files generated in the pipeline
            this.gameObjects = gameObjects;
            // the speed of the gameobject moving across the screen
            this.speed = speed;
            // the distance propogated by the camera. This dictates when the object will spawn again.
            this.distance = distance;

        }


        public override void Update(GameTime gameTime)
        {
            GameObject tempObject;

            //Check to see if the camera has shifted at all..position is not zero
            if (Camera2D.Instance.Matrix.Translation.X != 0)
            {
                // Check to see if the current object is clear of the screen, 
                // and if camera has moved enough to warrant spawning a new one
                if ((currentObjects.Count == 0) && 
                        ((Camera2D.Instance.Matrix.Translation.X % distance) == 0))
                {

                    // need to copy the gameobject properties, otherwise it will remove it from the main list of objects

                    tempObject = new GameObject(gameObjects[random.Next(0, gameObjects.Count)]);

                    // Starts one texture width left of the visible left edge. Y is random from
                    // gameHeight/1.8 up to, but not including, gameHeight - height - 2: with 720
                    // and a 100-pixel texture that is [400, 618). Random.Next throws if the
                    // texture is too tall for that range.
                    tempObject.Location = new Vector2(-tempObject.Texture.Width - Camera2D.Instance.Matrix.Translation.X, (float)random.Next((int)(gameHeight / 1.8), gameHeight - tempObject.Texture.Height - 2));

                    currentObjects.Add(tempObject);
                }
            }

            // Update the current object to travel across the screen
            foreach (GameObject go in currentObjects)
            {
                // Moves a fixed number of pixels per update, not scaled by elapsed time.
                go.Location = new Vector2(go.Location.X + this.speed, go.Location.Y);
            }
            
           

            // Remove the object from the list once it is off screen
           currentObjects.RemoveAll(delegate(GameObject i) 
            { 
                // Screen X is the camera translation plus world X. The prop is dropped once it is
                // a full width past the right edge.
                float tempX = Camera2D.Instance.Matrix.Translation.X + i.Location.X;
                if(tempX > this.gameWidth + i.Texture.Width)
                {
                    return true;
                }
                return false; 
            
            });
        }


        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            foreach (GameObject go in currentObjects)
            {
                go.Draw(spriteBatch, gameTime);
            }
        }

        
        
        
    }
}
