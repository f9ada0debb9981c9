/*
 * A background tumbleweed that alternates between waiting and rolling. While waiting, a
 * millisecond countdown runs; when it reaches zero, resetTumbleWeed places it past the camera's
 * right edge with random size, spin and speed. While rolling it moves left and bobs along a curve.
 * Once it has been seen and then leaves the view, it waits again for 10 to 40 s.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AlvaTec
{
    class TumbleWeed : GameObjects.GameObject
    {
        private const int BOUNCE_TIME_MAX = 180;
        private const int BOUNCE_TIME_MIN = 20;
        private const int BOUNCE_AMOUNT_MAX = 1060;
        private const int BOUNCE_AMOUNT_MIN = 1020;
        /// <summary>
        /// Multiplier on the curve value that turns it into a vertical offset from the start Y.
        /// </summary>
        private const int CURVE_AMPLIFY = 20;

        protected float wait;
        
        private static Random random = new Random();

        private float speed;

        /// <summary>
        /// Milliseconds rolled, the point sampled on the bounce curve.
        /// </summary>
        private float pathTime;

        protected Curve path;

        public void LoadContent(ContentManager content, string file)
        {

        }
        public TumbleWeed(Texture2D tex, int screenWidth, int screenHeight, Curve path)
            : base(tex, screenWidth, screenHeight)
        {
            //Set variables
            Vector2 start = new Vector2(screenWidth + tex.Width, MathHelper.Lerp(screenHeight / 2 + tex.Height, screenHeight - tex.Height, (float)random.NextDouble()));
            this.path = path;
            texture = tex;
            startLocation = start;
            curLocation = start;
            this.screenWidth = screenWidth;
            this.screenHeight = screenHeight;
            axis = new Vector2(0 + texture.Width / 2, 0 + texture.Height / 2);
            // Starts inactive, so the first appearance comes only after wait, 500 to 39999 ms, has
            // run out.
            alive = false;


            wait = random.Next(500, 40000);
        }

        public void Update(GameTime gameTime)
        {

            // Milliseconds, used both for the curve time and for the wait countdown.
            float deltaTime = gameTime.ElapsedGameTime.Milliseconds;
            if (alive)
            {

                // The curve is sampled at the time rolled so far in ms and scaled by CURVE_AMPLIFY,
                // measured from the fixed start Y.
                pathTime += deltaTime;
                curLocation.Y = startLocation.Y + path.Evaluate(pathTime) * CURVE_AMPLIFY;
                // speed is in units per second; for example, speed 50 over a 16 ms frame moves it
                // 0.8 units left.
                curLocation.X -= deltaTime * speed / 1000.0f;


                // Spins only while it is below its start height; the step is added per update, not
                // scaled by time.
                if ((startLocation.Y < curLocation.Y))
                {
                    rotation += rotationSpeed;

                }
                // BeenOnScreen keeps it from being retired while it is still entering from beyond
                // the right edge.
                if (Camera2D.Instance.onScreen(this))
                {
                    BeenOnScreen = true;
                }
                else if (BeenOnScreen && Camera2D.Instance.onScreen(this) == false)
                {
                    alive = false;
                    
                    wait = random.Next(10000, 40000);

                }
            }

            else
            {
                wait -= deltaTime;

                if (wait <= 0)
                {
                    resetTumbleWeed();
                }
            }
        }

        //Resets tumbleweed starting position to the right side of the screen 
        public void resetTumbleWeed()
        {
            rotation = 0.0f;
            scale = MathHelper.Lerp(0.6f, 0.8f, (float)random.NextDouble());
            rotationSpeed = MathHelper.Lerp(-0.025f, -0.05f, (float)random.NextDouble());


            speed = MathHelper.Lerp(35, 65, (float)random.NextDouble());
            // Placed one texture width past the current right edge; Y is set from the curve on the
            // next update.
            curLocation.X = Camera2D.Instance.eastScreenEdge() + texture.Width;
            BeenOnScreen = false;
            alive = true;
        }

    }
}
