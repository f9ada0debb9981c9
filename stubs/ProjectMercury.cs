// Stand-in for the ProjectMercury particle library, which no registry serves. An effect is loaded
// from XML content (its settings are the public fields below), releases particles at a point in
// random directions, and moves, ages and expires them; a renderer draws the live ones.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectMercury
{
    public class ParticleEffect
    {
        /// <summary>
        /// Asset name of the texture each particle is drawn with.
        /// </summary>
        public string ParticleTexture;
        public int ReleaseQuantity;
        /// <summary>
        /// Seconds a particle lives.
        /// </summary>
        public float Lifetime;
        /// <summary>
        /// Pixels per second at release.
        /// </summary>
        public float ReleaseSpeed;
        public Vector2 Gravity;
        public Color ReleaseColour;
        public float ReleaseScale;

        public struct Particle
        {
            public Vector2 Position;
            public Vector2 Velocity;
            public float Age;
        }

        static readonly Random random = new Random();

        List<Particle> particles;
        Texture2D texture;

        [ContentSerializerIgnore]
        public IList<Particle> Particles
        {
            get { return particles; }
        }

        [ContentSerializerIgnore]
        public Texture2D Texture
        {
            get { return texture; }
        }

        public void Initialise()
        {
            particles = new List<Particle>();
        }

        public void LoadContent(ContentManager content)
        {
            texture = content.Load<Texture2D>(ParticleTexture);
        }

        public void Trigger(Vector2 position)
        {
            Trigger(ref position);
        }

        public void Trigger(ref Vector2 position)
        {
            for (int i = 0; i < ReleaseQuantity; i++)
            {
                float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
                float speed = (float)random.NextDouble() * ReleaseSpeed;
                particles.Add(new Particle
                {
                    Position = position,
                    Velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * speed
                });
            }
        }

        public void Update(float seconds)
        {
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle particle = particles[i];
                particle.Age += seconds;
                if (particle.Age >= Lifetime)
                {
                    particles.RemoveAt(i);
                    continue;
                }
                particle.Velocity += Gravity * seconds;
                particle.Position += particle.Velocity * seconds;
                particles[i] = particle;
            }
        }
    }
}

namespace ProjectMercury.Renderers
{
    public abstract class Renderer
    {
        public IGraphicsDeviceService GraphicsDeviceService { get; set; }

        public abstract void LoadContent(ContentManager content);

        public void RenderEffect(ParticleEffect effect)
        {
            Matrix identity = Matrix.Identity;
            RenderEffect(effect, ref identity);
        }

        public abstract void RenderEffect(ParticleEffect effect, ref Matrix transform);
    }

    /// <summary>
    /// Draws every live particle centred on its position, fading out as it ages.
    /// </summary>
    public class SpriteBatchRenderer : Renderer
    {
        SpriteBatch spriteBatch;

        public override void LoadContent(ContentManager content)
        {
            spriteBatch = new SpriteBatch(GraphicsDeviceService.GraphicsDevice);
        }

        public override void RenderEffect(ParticleEffect effect, ref Matrix transform)
        {
            Vector2 origin = new Vector2(effect.Texture.Width / 2f, effect.Texture.Height / 2f);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, transform);
            foreach (ParticleEffect.Particle particle in effect.Particles)
            {
                Color colour = effect.ReleaseColour * (1 - particle.Age / effect.Lifetime);
                spriteBatch.Draw(effect.Texture, particle.Position, null, colour, 0, origin, effect.ReleaseScale, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
    }
}
