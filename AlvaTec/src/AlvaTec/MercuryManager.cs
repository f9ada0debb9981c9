/*
 * Lazily created shared instance that loads four particle effects, keeps the current level's
 * marker effects, and each frame triggers weather effects whose span contains the camera's west
 * screen edge. LoadContent must run before Update or Draw, because those use the renderer and
 * effects it creates. LoadLevel replaces the marker list, so the previous level's markers stop
 * when a new level is loaded. In this class the explosion effect is only updated and drawn, never
 * triggered, and it is the only effect rendered with the camera transform.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using ProjectMercury.Renderers;
using ProjectMercury;
using  MyDataTypes;
using CyraFen;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlvaTec
{
    class MercuryManager
    {
        private static MercuryManager instance = null;

        Renderer render { get; set; }
        public ParticleEffect explosionEffect { get; set; }
        public ParticleEffect rainEffect { get; set; }
        public ParticleEffect snowEffect { get; set; }
        public ParticleEffect snowStormEffect { get; set; }

        public static MercuryManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first access, and every later caller gets this same instance with
                    // its loaded effects and markers.
                    instance = new MercuryManager();
                }
                return instance;
            }
        }

        private List<MyDataTypes.MarkerEffect> markerEffects = new List<MyDataTypes.MarkerEffect>();

        private MercuryManager()
        {
        }

        public void LoadLevel(MyDataTypes.Level currentLevel)
        {
            // Clearing comes first so that a level whose MarkerEffects is null ends up with no
            // active markers rather than keeping the old ones.
            markerEffects.Clear();
            if (currentLevel.MarkerEffects != null)
            {
                markerEffects.AddRange(currentLevel.MarkerEffects);
            }
        }

        public void LoadContent(ContentManager content)
        {
            render = new SpriteBatchRenderer
         {
             GraphicsDeviceService = CyraFenGame.GraphicsDeviceManager
         };

            render.LoadContent(content);

            //Load all particle systems
            rainEffect = content.Load<ParticleEffect>("Emitters\\rain");
            rainEffect.Initialise();
            rainEffect.LoadContent(content);

            explosionEffect = content.Load<ParticleEffect>("Emitters\\explosion");
            explosionEffect.Initialise();
            explosionEffect.LoadContent(content);

            snowEffect = content.Load<ParticleEffect>("Emitters\\snow");
            snowEffect.Initialise();
            snowEffect.LoadContent(content);

            snowStormEffect = content.Load<ParticleEffect>("Emitters\\snowStorm");
            snowStormEffect.Initialise();
            snowStormEffect.LoadContent(content);

        }

        public bool IsEffectDisplayed(MyDataTypes.Effect effect)
        {
            // Only markers of the requested effect kind are checked, and a single marker in range
            // is enough to return true.
            var list = markerEffects.FindAll(other => effect.Equals(other.PEffect));
            foreach (MyDataTypes.MarkerEffect other in list)
            {
                // Both bounds are exclusive and a Stop of -1 means no end. With Start 100 and Stop
                // -1 the marker is active for any west edge above 100; with Stop 500 it is active
                // only for edges strictly between 100 and 500.
                if ((Camera2D.Instance.westScreenEdge() > other.Start) && ((other.Stop == -1) || (Camera2D.Instance.westScreenEdge() < other.Stop)))
                {
                    //This effect exists on the current screen
                    return true;
                }
            }
            return false;
        }

        public void Update(GameTime gameTime)
        {
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (MyDataTypes.MarkerEffect other in markerEffects)
            {
                // This is the same window test as IsEffectDisplayed. A marker in range triggers
                // its effect at its Position on every frame it stays in range, and effect kinds
                // other than rain, snow and snow storm do nothing.
                if ((Camera2D.Instance.westScreenEdge() > other.Start) && ((other.Stop == -1) || (Camera2D.Instance.westScreenEdge() < other.Stop)))
                {
                    switch (other.PEffect)
                    {
                        case MyDataTypes.Effect.Rain:
                            rainEffect.Trigger(other.Position);
                            break;
                        case MyDataTypes.Effect.Snow:
                            snowEffect.Trigger(other.Position);
                            break;
                        case MyDataTypes.Effect.SnowStorm:
                            snowStormEffect.Trigger(other.Position);
                            break;
                        default:
                            break;
                    }
                }

            }

            //Update effects
            rainEffect.Update(elapsedTime);
            // All four effects advance every frame even when no marker is in range, so particles
            // already emitted keep being simulated.
            snowEffect.Update(elapsedTime);
            snowStormEffect.Update(elapsedTime);
            explosionEffect.Update(elapsedTime);
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Only the explosion is drawn through the camera and title-safe transform, so it
            // follows the world. The weather effects use the overload without a transform.
            Matrix transform = Camera2D.Instance.Matrix * Camera2D.Instance.TitleSafeMatrix;

            render.RenderEffect(explosionEffect, ref transform);
            render.RenderEffect(rainEffect);
            render.RenderEffect(snowEffect);
            render.RenderEffect(snowStormEffect);

        }
    }
}
