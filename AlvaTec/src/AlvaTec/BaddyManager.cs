/*
 * Holds one template per enemy type and turns level markers into live enemies in two stages.
 * addPending builds an enemy from its type's template and puts it in a pending list, and Update
 * moves it to the alive list once the camera's west screen edge passes its entry point. Update
 * then advances alive enemies and drops those no longer alive, and Draw renders only alive
 * enemies. Every type must go through loadContent before the first addPending, because that call
 * locks loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace AlvaTec
{
    class BaddyManager
    {
        private static BaddyManager instance;
        /// <summary>
        /// Set by the first addPending; after that loadContent ignores calls, and clearLists leaves
        /// it set.
        /// </summary>
        private Boolean loaded;

        // Singleton reference accessor
        public static BaddyManager getInstance()
        {

            if (instance == null)
            {
                instance = new BaddyManager();
            }
            return instance;
        }

        // Lists
        private List<Baddy> aliveList = new List<Baddy>();
        private List<Baddy> pendingList = new List<Baddy>();

        // dictionary containing the templates for the baddies
        public Dictionary<BaddyType, Animal> baddyContent = new Dictionary<BaddyType, Animal>();

        // Singleton Constructor
        private BaddyManager()
        {
        }
        public void loadContent(BaddyType baddy, Curve path, Texture2D texture)
        {
            if (loaded)
            {
                return;
            }
       
            // Dictionary.Add throws if the same type is loaded twice before the lock.
            baddyContent.Add(baddy, new Animal(texture, path)); 
        }
      
       
        // markers send this call object to add objects infront of the player, in order to save on frame ticks
        public void addPending(MarkerBaddy baddy)
        {
            loaded = true;
            // A type that was never loaded throws KeyNotFoundException here; a type with no case
            // adds nothing.
            switch (baddy.Type)
            {
                case BaddyType.Scorpion:
                    pendingList.Add(new Scorpion(baddyContent[BaddyType.Scorpion],baddy));
                    break;
                case BaddyType.Condor:
                    pendingList.Add(new Condor(baddyContent[BaddyType.Condor],baddy));
                    break;
                case BaddyType.Turtle:
                    pendingList.Add(new Turtle(baddyContent[BaddyType.Turtle],baddy));
                    break;
                case BaddyType.Bat:
                    pendingList.Add(new Bat(baddyContent[BaddyType.Bat],baddy));
                    break;
                case BaddyType.Buffalo:
                    pendingList.Add(new Buffalo(baddyContent[BaddyType.Buffalo],baddy));
                    break;
                case BaddyType.Bail:
                    pendingList.Add(new Bail(baddyContent[BaddyType.Bail], baddy));
                    break;
            }
        }


        /// <summary>
        /// Returns a new array, so later promotions and removals do not change what the caller
        /// holds.
        /// </summary>
        public Animal[] getLiveList()
        {
            return aliveList.ToArray();
        }
        public void clearLists()
        {
            pendingList.Clear();
            aliveList.Clear();
        }
        public void Update(GameTime gameTime)
        {
            foreach (Animal animal in aliveList)
            {
                animal.Update(gameTime);
            }

            // remove animals that are no longer alive
            this.aliveList.RemoveAll(Entity.notAlive);

            // sweep the object list


            for (int i = pendingList.Count - 1; i >= 0; i--)
            {
                // Iterating backward means RemoveAt(i) only shifts entries that were already
                // visited.
                AlvaTec.Baddy currentBaddy = pendingList[i];

                // An enemy with entry X 500 moves on the first frame the edge exceeds 500, and it
                // is first updated on the following frame because the update loop has already run.
                if (Camera2D.Instance.westScreenEdge() > currentBaddy.EntryPoint.X)
                {
                    this.aliveList.Add(currentBaddy);
                    pendingList.RemoveAt(i);
                }

            }

        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            foreach (Animal animal in aliveList)
            {
                animal.Draw(spriteBatch, gameTime);
            }
        }

    }
}
