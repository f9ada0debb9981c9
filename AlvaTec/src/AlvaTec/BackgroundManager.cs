using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using MyDataTypes;


namespace AlvaTec
{
    /// <summary>
    /// Builds one scrolling series per level background and updates and draws them in that order.
    /// </summary>
    public class BackgroundManager
    {
        private class BackgroundSeries
        {
            Vector2 position; //Not the position of the series, but of what's next to be pushed off.
            /// <summary>
            /// Multiplies the camera's west edge. 0 keeps the series fixed, 1 scrolls it with the
            /// camera, and values between lag behind for parallax.
            /// </summary>
            float speed;
            Texture2D[] BackgroundTextures;
            int imageIndex;

            private class bgItem
            {
                public Vector2 position;
                public Texture2D texture;

                public bgItem(Vector2 pos, Texture2D tex) { position = pos; texture = tex; }
            }
            LinkedList<bgItem> nodes = new LinkedList<bgItem>();
            public BackgroundSeries(Vector2 position, float speed)
            {
                this.speed = speed;
                this.position = position;
            }

            private int nextImageIndex()
            {
                return (imageIndex + 1) % BackgroundTextures.Length;
            }

            /// <summary>
            /// Some backgrounds should not refresh after being pushed off (or given) the screen's bounds.
            /// This would be tiles, pieces of furniture, etc.
            /// They're intended to only be drawn "once". They'll be attached to other backgrounds as needed
            /// </summary>
            /// <param name="content">Look.</param>
            /// <param name="assetNames">The names of files to load as imges into the "different screensize" series</param>
            public void LoadGraphicsContent(ContentManager content, bool repeats, params string[] assetNames)
            {
                BackgroundTextures = new Texture2D[assetNames.Length];
                for (int i = 0; i < assetNames.Length; i++)
                {
                    BackgroundTextures[i] = content.Load<Texture2D>(assetNames[i]);
                }
                // Integer division: a 500-px texture gives 1280/500 + 2 = 4 tiles (2000 px).
                // Anything wider than 1280 gives 2.
                int repeatTimes = 1;
                float currentX = 0; 
                //We want to fill the screen, preferably with extra for when things wrap around.
                if (repeats) repeatTimes = Camera2D.screenWidth / BackgroundTextures[0].Width + 2;
                for (int i = 0; i < repeatTimes; i++)
                {
                    // Tiles are laid edge to edge from x = 0, cycling through the loaded textures.
                    nodes.AddLast(new bgItem(new Vector2(currentX, position.Y), BackgroundTextures[imageIndex]));
                    currentX += BackgroundTextures[imageIndex].Width;
                    imageIndex = nextImageIndex();
                }
            }

            public void Update(GameTime gameTime) 
            {
                // Needs at least one node, so LoadGraphicsContent must run first.
                bgItem first = nodes.First<bgItem>();
                // Once the leftmost tile is fully past the left edge, it moves to just after the
                // last tile. Only one tile moves per Update.
                if(first.position.X - Camera2D.Instance.westScreenEdge()*speed <= -first.texture.Width)
                {
                    first.position = new Vector2(nodes.Last<bgItem>().position.X + nodes.Last<bgItem>().texture.Width, position.Y);
                    nodes.RemoveFirst();
                    nodes.AddLast(first);
                }
            }

            public void Draw(SpriteBatch spriteBatch)
            {
                foreach (bgItem item in nodes)
                {
                    // Tiles are bottom-aligned to the 720-pixel screen height. The stored Y is not
                    // used for drawing.
                    spriteBatch.Draw(item.texture,
                      new Rectangle((int)(item.position.X - Camera2D.Instance.westScreenEdge()*speed), Camera2D.screenHeight - item.texture.Height, item.texture.Width, item.texture.Height),
                      null,
                      Color.White,
                      0f,
                      Vector2.Zero,
                      SpriteEffects.None,
                      1f);
                }
            }
        }

        public BackgroundManager() { }

        List<BackgroundSeries> bgSeries = new List<BackgroundSeries>();

        /// <summary>
        /// Series are appended, so calling this again adds duplicates.
        /// </summary>
        public void LoadGraphicsContent(ContentManager content, Level level)
        {
            foreach (Background bg in level.Backgrounds)
            {
                BackgroundSeries currentSeries = new BackgroundSeries(Vector2.Zero, bg.Speed);
                currentSeries.LoadGraphicsContent(content, bg.Repeats, bg.File);
                bgSeries.Add(currentSeries);

            }
        }

        public void Update(GameTime gameTime)
        {
            foreach (BackgroundSeries bg in bgSeries)
            {
                bg.Update(gameTime);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (BackgroundSeries bg in bgSeries)
            {
                bg.Draw(spriteBatch);
            }
        }
    }
}
