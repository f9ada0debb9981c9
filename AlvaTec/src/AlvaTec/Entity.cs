/*
 * Provides the shared state and per-frame hooks for everything the AI and drawing code moves
 * around. Entity holds position, heading, speed, texture and a per-type behavior table that each
 * subclass fills in BuildBehaviors. Animal adds sprite flipping, a copy constructor for
 * instantiating animals from a template, and drawing that flashes and fades a dead animal. The
 * alive and remove flags form a two-step lifecycle: game logic clears alive, and Draw sets remove
 * once the fade completes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace AlvaTec
{
    public class Entity
    {
        #region Properties

        protected Vector2 textureCenter;
        protected float moveSpeed;
        protected float maxMoveSpeed;
        protected Texture2D texture;
        protected Curve path;   
        protected Dictionary<EntityType,Behaviors> behaviors;//list of behaviors, keyed by the entity types the behaviors respond to
        protected EntityType entitytype;
        protected float scale = 1;
        protected float reactionDistance;//how far off is the entity being reacted to
        protected Vector2 reactionLocation;
        protected bool alive = true;
        /// <summary>
        /// Set by Animal.Draw when the death fade ends; notAlive reads this flag, not alive.
        /// </summary>
        protected bool remove = false;
        protected Vector2 direction;
        protected Vector2 location;
        #endregion

        #region Accessors

        public Texture2D Texture
        {
            get { return texture; }
        }
        public Curve Path
        {
            get { return path; }
            set { path = value; }
        }
        public EntityType EntityType 
        {
            get { return entitytype; }
        }
        public float ReactionDistance {
            get { return reactionDistance; }
            
        }
        public Vector2 ReactionLocation {
            get { return reactionLocation; }
        }
        public bool Alive {
            get { return alive; }
            set { alive = value; }
        }
        public bool Remove {
            get { return remove; }
            set { remove = value; }
        }
        public Vector2 Direction
        {
            get { return direction; }
        }
        public Vector2 Location
        {
            get { return location; }
            set { location = value; }
        }
        /// <summary>
        /// static wrapper for filter extension method
        /// </summary>
        public static bool notAlive(Entity entity) {
            // Returns true only after the death fade has finished, so an entity that is dead but
            // still fading returns false.
            if (entity.Remove) {
                return true;
            }
            return false;
        }

        #endregion


        public Entity(Texture2D theTex)
        {
            // A null texture is accepted, in which case textureCenter stays at Vector2.Zero.
            if (theTex != null)
            {
                texture = theTex;
                textureCenter = new Vector2(texture.Width / 2, texture.Height / 2);
            }
            
            moveSpeed = 0;

            behaviors = new Dictionary<EntityType, Behaviors>();


            //create the behaviors for the entities
            BuildBehaviors();

        }

        public virtual void BuildBehaviors() {
          
        }

        public virtual void ReactTo(Entity other, ref AIParameters AIparams) {
            
        }

        /// <summary>
        /// Cow counts a behavior's reaction only when this returns true.
        /// </summary>
        public virtual bool IsActive() {
            return true;
        }

    }

    public class Animal : Entity
    {

        protected bool fleeing;
        protected SpriteEffects sEffects;
        protected Color color = Color.White;
        protected float transparency = 1.0f;

        public bool Fleeing {
            get {
                return fleeing;
            }
            set {
                fleeing = value;
            }
        }
        public SpriteEffects SEffects {
            get {
                return sEffects;
            }
            set {
                sEffects = value;
            }
        }

        public Animal(Texture2D theTex) : base(theTex)
        {
           
        }


        public Animal(Texture2D theTex, Curve path): base(theTex)
        {
            this.path = path;
        }


        // A copy constructor (for instantiating animal objects)
        public Animal(Animal other)
            : base(other.Texture)
        {
            // Copies path, speed, location, fleeing, type and direction from the template. Scale,
            // maxMoveSpeed, sprite effects, color and transparency keep their defaults, and the
            // behavior table is rebuilt by the new object's own BuildBehaviors.
            this.path = other.path;
            this.moveSpeed = other.moveSpeed;
            this.location = other.location;
            this.fleeing = other.fleeing;
            this.entitytype = other.entitytype;
            this.direction = other.direction;         
        }

        public virtual void Update(GameTime gameTime)
        {
           
        }

        public virtual void Draw(SpriteBatch spriteBatch, GameTime gameTime) {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Depth falls toward 0.2 as the sprite's bottom edge moves down. For example, Y 400
            // with a 64-pixel texture gives 1/432 ≈ 0.0023 and a depth of about 0.2014.
            float depth = MathHelper.Lerp(.2f, .8f, 1 / (location.Y + (texture.Height / 2f)));
            if (alive){
                spriteBatch.Draw(texture, location, null, Color.White, 0, textureCenter, scale, this.sEffects, depth);
            }
            else{
                if (transparency > 0) {
                    // Dead animals flash between red and white at sin(20·time), about three cycles
                    // a second. Alpha drops by 3 per second, so the fade from 1 lasts about a
                    // third of a second before remove is set.
                    float t = (float)Math.Sin(20 * gameTime.TotalGameTime.TotalSeconds);

                    t = 0.5f + 0.5f * t;
                    Color c = new Color(Vector4.Lerp(Color.Red.ToVector4(), Color.White.ToVector4(), t));
                    c.A = (byte)(transparency * c.A);//alpha blending
                    transparency -= elapsed * 3;
                    spriteBatch.Draw(texture, location, null, c, 0, textureCenter, scale, this.sEffects, depth);
                    }
                else
                {
                    remove = true;
                }
            }

        }

        protected void ClosestLocation( ref Vector2 srcLocation,  ref Vector2 destLocation, out Vector2 outLocation)
        {
            //initialize the output
            outLocation = new Vector2();

            //get x and y of destination vector
            float destX = destLocation.X;
            float destY = destLocation.Y;

            // The result is destLocation's coordinates, so callers' reactionDistance is the
            // straight-line distance between the two locations.
            outLocation.X = destX;
            outLocation.Y = destY;
        }
    }
}
