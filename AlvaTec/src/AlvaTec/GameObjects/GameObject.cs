/*
 * Drawable sprite with a location, rotation, origin and scale, drawn with a layer depth derived
 * from its vertical position. The constructors fill different subsets of fields. The copy
 * constructor lets callers spawn independent instances from a stored prototype.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AlvaTec.GameObjects
{
    public class GameObject
    {
        /// <summary>
        /// Constructors other than the copy and the typed three-argument one leave objectType at
        /// its default, RANDOM_OBJECT.
        /// </summary>
        public enum ObjectTypes
        {
            RANDOM_OBJECT,
            TIMED_OBJECT,
            DISTANCE_OBJECT
        }
        public ObjectTypes objectType;
        protected Texture2D texture;
        protected Vector2 curLocation;
        protected float rotation, rotationSpeed;
        /// <summary>
        /// Origin for rotation and scaling; most constructors set it to the texture centre using
        /// integer halves, so a 65x33 texture gives (32, 16).
        /// </summary>
        protected Vector2 axis;
        protected Vector2 startLocation;

        /// <summary>
        /// Only the constructors that take screen sizes set these; the others leave them at 0.
        /// </summary>
        protected int screenWidth;
        protected int screenHeight;

        protected float scale = 1f;
        protected bool alive = true;
        protected bool beenOnScreen;

        public Texture2D Texture
        {
            get { return this.texture; }
            set { this.texture = value; }
        }

        public Vector2 Location
        {
            get { return curLocation; }
            set { curLocation = value; }
        }

        public bool BeenOnScreen { get; set; }

        public bool Alive
        {
            get { return alive; }
            set { alive = value; }
        }

        /// <summary>
        /// Copies fields one by one, so the new object moves independently while sharing the same
        /// Texture2D reference.
        /// </summary>
        public GameObject(GameObject go)
        {
            this.texture = go.texture;
            this.curLocation = go.curLocation;
            this.rotation = go.rotation;
            this.rotationSpeed = go.rotationSpeed;
            this.axis = go.axis;
            this.startLocation = go.startLocation;
            this.screenWidth = go.screenWidth;
            this.screenHeight = go.screenHeight;
            this.scale = go.scale;
            this.alive = go.alive;
            this.objectType = go.objectType;
        }

        public GameObject(Texture2D texture)
        {
            this.texture = texture;
            this.curLocation = Vector2.Zero;
            this.startLocation = Vector2.Zero;
            this.scale = 1f;
            this.axis = new Vector2(texture.Width / 2, texture.Height / 2);
        }

        public GameObject(Texture2D texture, Vector2 location)
        {
            this.texture = texture;
            this.curLocation = location;
            this.startLocation = location;
            this.scale = 1f;
            this.axis = new Vector2(texture.Width / 2, texture.Height / 2);
        }
        public GameObject(Texture2D texture, Vector2 location, ObjectTypes objectType)
        {
            this.texture = texture;
            this.curLocation = location;
            this.startLocation = location;
            this.objectType = objectType;
            this.scale = 1f;
            this.axis = new Vector2(texture.Width / 2, texture.Height / 2);
        }
        public GameObject(Texture2D texture, int screenWidth, int screenHeight)
        {
            this.texture = texture;
            this.screenWidth = screenWidth;
            this.screenHeight = screenHeight;
            this.scale = 1f;
            this.axis = new Vector2(texture.Width / 2, texture.Height / 2);
        }

        public GameObject(Texture2D texture, int rotation, int rotationSpeed, Vector2 axis, Vector2 location, int screenWidth, int screenHeight, float scale)
        {
            this.texture = texture;
            this.rotation = rotation;
            this.rotationSpeed = rotationSpeed;
            this.axis = axis;
            this.curLocation = location;
            this.startLocation = location;
            this.screenWidth = screenWidth;
            this.screenHeight = screenHeight;
            this.scale = scale;
        }

         public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Layer depth shrinks as the object sits lower: with Y 300, height 100 and scale 1,
            // the amount is 1/350, which gives about 0.2017. Whenever Y plus the scaled half
            // height is at least 1, the result stays in (0.2, 0.8].
            float c = MathHelper.Lerp(.2f, .8f, 1/ (curLocation.Y+((texture.Height/2f)*scale)));
            // When alive is false nothing is drawn, although the depth is still computed.
            if (alive)
                spriteBatch.Draw(texture, curLocation, null, Color.White, rotation, axis, scale, SpriteEffects.None, c);
        }
    }
}
