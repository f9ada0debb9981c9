/*
 * A thrown stick of dynamite. Update moves it right at a fixed speed while its height follows a
 * curve sampled by the horizontal distance covered, spinning more slowly over time. After 240
 * units it is marked exploded, hidden, and fires the explosion effect and sound. The next Update
 * clears alive. Until then, Draw keeps re-triggering the effect with a small jitter.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AlvaTec
{
    class Dynamite : Entity
    {
        /// <summary>
        /// Horizontal distance at which it explodes; at SPEED 300 per second this takes 0.8 s.
        /// </summary>
        private const float TARGET_DISTANCE = 240.0f;
        private const int SPEED = 300;

        protected int wait;
        protected float rotation;
        protected float rotationSpeed;
        protected float distance;

        protected Vector2 startLocation;

        protected Texture2D explodeTex;
        protected Vector2 ExplosionAxis;
        protected int explodeCount;
        protected bool exploded;

        private static Random random = new Random();

        public bool Exploded
        {
            get { return exploded; }
            set { exploded = value; }
        }

        public Dynamite(Texture2D texture, Texture2D explodeTex, int screenWidth, int screenHeight, Curve path, Vector2 location)
            : base(texture)
        {

            this.rotation = 0.0f;
            this.rotationSpeed = 20.0f;
            this.alive = true;
            this.scale = 1.0f;

            // Random.Next's upper bound is exclusive, so wait falls between 850 and 999.
            this.wait = random.Next(850, 1000);

            this.entitytype = EntityType.Dynamite;
            this.path = path;

            this.startLocation = location;
            this.location = location;

            this.explodeTex = explodeTex;
            this.ExplosionAxis = new Vector2(explodeTex.Width / 2, explodeTex.Height / 2);

        }
        public void Update(GameTime gameTime)
        {
            // Uses only the millisecond part of the elapsed time, divided by 1000.
            float seconds = (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            if (!exploded)
            {
                
                if (distance < TARGET_DISTANCE)
                {

                    distance += SPEED * seconds;
                    // The curve value is subtracted because screen Y grows downward, so positive
                    // curve values raise the stick.
                    location.Y = startLocation.Y - path.Evaluate(distance);

                    rotation += rotationSpeed * seconds;
                    // The spin rate drops by 1 radian per second each second, starting from 20.
                    rotationSpeed -= seconds;
                }
                else
                {
                    exploded = true;
                    // A scale of 0 hides the stick even if it is drawn.
                    scale = 0.0f;
                    rotation = 0.0f;

                    MercuryManager.Instance.explosionEffect.Trigger(ref location);
                    SoundManager.getInstance().playSoundEffect(SoundManager.SoundEffectName.Explosion);
                }
                    // X is tied to distance on both branches, so the blast is placed at start X
                    // plus the final distance.
                    location.X = startLocation.X + distance;
                    
    
            }
            else
            {
                // alive goes false on the update after the explosion, so the effect triggers in
                // Draw only in between.
                this.alive = false;
            }

        }
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
           

            if (!exploded)
            {
                spriteBatch.Draw(texture, location, null, Color.White, rotation, textureCenter, scale, SpriteEffects.None, 0.1f);
            }
            else
            {
                if (alive)
                {
                    // Next(-2, 2) yields -2 to 1, shaking the effect origin a little each frame.
                    location.X += random.Next(-2, 2);
                    location.Y += random.Next(-2, 2);
                    MercuryManager.Instance.explosionEffect.Trigger(location);
                }

            }
        }

    }
}
