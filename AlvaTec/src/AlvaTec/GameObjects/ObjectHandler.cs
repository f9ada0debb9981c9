/*
 * Picks out the game objects of the random-object type and passes that same subset to two
 * spawners, one that places objects and one that moves them. It then forwards each frame's Update
 * and Draw to both spawners.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace AlvaTec.GameObjects
{
    /// <summary>
    /// Handles all of the objects that lie within play 
    /// </summary>
    class ObjectHandler
    {
        private List<AddBaseObject> objectsInPlay;

        public ObjectHandler(List<GameObject> gameObjects, int screenHeight, int screenWidth)
        {
            //acquire the list of gameObjects that are of the RANDOM_OBJECT type
            var rObject = gameObjects.FindAll(go => go.objectType.Equals(GameObject.ObjectTypes.RANDOM_OBJECT));
            objectsInPlay = new List<AddBaseObject>();
            // Both spawners get the same filtered list and screen size, and the moving spawner
            // also gets two numeric arguments that its own constructor interprets.
            objectsInPlay.Add(new AddRandomObject(rObject, screenHeight, screenWidth));
            objectsInPlay.Add(new AddMovingObject(rObject, screenHeight, screenWidth, 3, 500));
        }

        public void Update(GameTime gameTime)
        {
            // The list is walked in insertion order, so the random spawner updates and draws
            // before the moving one every frame.
            foreach (AddBaseObject aObject in objectsInPlay)
                aObject.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            foreach (AddBaseObject aObject in objectsInPlay)
                aObject.Draw(spriteBatch, gameTime);
        }
    }
}
