/*
 * Player-controlled animal: HandleInput copies the input's X and Y into direction, and Update
 * moves the horse by direction times moveSpeed per second, cycles animation frames while it moves,
 * and clamps it inside the camera's horizontal edges and a vertical band in the lower part of the
 * screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace AlvaTec
{
    class Horse : Animal
    {
        protected Vector2 center;
        //https://msdn.microsoft.com/en-us/library/az2k3x69.aspx
        //https://msdn.microsoft.com/en-us/library/c218y5sz%28VS.80%29.aspx
        protected Texture2D[] animationLoop;
        protected int animatedIndex;
        private float count;


        /// <summary>
        /// theTex is the animation loop; it needs at least one frame, since frame 0 becomes the
        /// base texture and the starting image.
        /// </summary>
        public Horse(Texture2D[] theTex)
            : base(theTex[0])
        {
            texture = theTex[animatedIndex];
            textureCenter = new Vector2(texture.Width / 2, texture.Height / 2);

            animationLoop = theTex;

            center.X = Camera2D.screenWidth / 2;
            center.Y = Camera2D.screenHeight / 2;
            // The horse starts 160 pixels from the left, halfway down the screen.
            location.X = 160;
            location.Y = center.Y;

            moveSpeed = 265;
            entitytype = EntityType.Horse;
        }
        //reads the fles from the input handler and the 
        //sets the direction of the horse accordingly.
        public void HandleInput(InputState input)
        {
            direction.X = input.MoveHorseX;
            direction.Y = input.MoveHorseY;

        }



        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            float time = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Vector2 tempLocation = new Vector2(location.X, location.Y);

            // Movement scales with elapsed seconds: direction (1, 0) over 1/60 s moves 265/60,
            // about 4.4 pixels.
            location += direction * moveSpeed * time;
            count += time;

            // A frame lasts just over 0.09 s; after that the horse advances one frame if it moved
            // this update, otherwise it shows frame 0. In the idle case count is not reset, so
            // frame 0 holds until it moves again.
            if (count > .09 && !tempLocation.Equals(location))
            {
                count = 0;
                animatedIndex = (animatedIndex + 1) % (animationLoop.Length);
                texture = animationLoop[animatedIndex];
            }
            else if (count > .09)
            {
                animatedIndex = 0;
                texture = animationLoop[animatedIndex];
            }


            // Keeps the whole sprite, not just its center, between the camera's west and east
            // edges.
            if (location.X - texture.Width / 2 < Camera2D.Instance.westScreenEdge())
            {
                location.X = Camera2D.Instance.westScreenEdge() + texture.Width / 2;

            }
            else if (location.X + texture.Width / 2 > Camera2D.Instance.eastScreenEdge())
            {
                location.X = Camera2D.Instance.eastScreenEdge() - texture.Width / 2;
            }


            // Y is clamped to [h/2, h]; e.g. a 720-pixel screen and a 100-pixel frame give h =
            // 670, so the center stays between 335 and 670.
            float h = Camera2D.screenHeight - texture.Height / 2;

            if (location.Y < h / 2)
            {
                location.Y = h / 2;
            }
            else if (location.Y > h)
            {
                location.Y = h;
            }

        }
    }
}
