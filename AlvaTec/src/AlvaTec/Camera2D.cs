/*
 * Keeps one shared 2D view transform for a side-scrolling screen. Each update shifts the
 * translation along X by a speed that grows more negative toward a cap. The edge and visibility
 * queries turn screen bounds into world coordinates by subtracting that translation. The
 * constructor also builds a title-safe matrix that scales by 0.8 and offsets to the top-left of
 * the viewport's title-safe area. The first read of Instance queries CyraFenGame's graphics
 * device, so that device has to exist by then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using CyraFen;

namespace AlvaTec
{
    public class Camera2D
    {
        /// <summary>
        /// Negative because the view scrolls toward negative X; update keeps pushing screenSpeed
        /// down while it is still above this value.
        /// </summary>
        public const int maxScreenSpeed = -45;
        public const int screenWidth = 1280;
        public const int screenHeight = 720;

        private Matrix matrix;
        private Vector3 origin;
        private Vector3 destination;

        private static Camera2D instance;

        /// <summary>
        /// World units per second added to the translation's X in update; starts at 0, so the view
        /// is still until update has run for a while.
        /// </summary>
        public float screenSpeed { get; set; }
        public static Camera2D Instance {
            get
            {
                if (instance == null)
                {
                    instance = new Camera2D();
                }
                return instance;
            }
        }
        public Matrix Matrix
        {
            get
            {
                return matrix;
            }
            set
            {
                matrix = value;
            }
        }

        public Matrix TitleSafeMatrix { get; set; }

        /// <summary>
        /// Private so that Instance and reset are the only ways to create a camera.
        /// </summary>
        private Camera2D()
        {
            screenSpeed = 0.0f;
            matrix = Matrix.Identity;


            // Set up normalization of safe zone
            Rectangle titleSafeArea = CyraFenGame.GraphicsDeviceManager.GraphicsDevice.Viewport.TitleSafeArea;
            Matrix scale = Matrix.CreateScale(0.8f);
            Matrix translation = Matrix.CreateTranslation(titleSafeArea.Left, titleSafeArea.Top, 0);
            // Scale is applied before translation, so content is first shrunk to 80% and then
            // moved to the safe area's corner.
            TitleSafeMatrix = scale * translation;

            origin = matrix.Translation;
            destination = matrix.Translation;
        }

        /// <summary>
        /// Replaces the shared instance instead of changing this object, so later Instance reads
        /// get a new camera with speed 0 and identity matrix, while any held reference keeps the
        /// old state.
        /// </summary>
        public void reset()
        {
            instance = new Camera2D();
        }

        public void translate(Vector3 moveVector)
        {
            // Works on the field rather than the Matrix property, so the change to the struct's
            // Translation is stored.
            matrix.Translation += moveVector;
        }

        public void translate(float x, float y, float z)
        {
            matrix.Translation += new Vector3(x, y, z);
        }

        /// <summary>
        /// Acts on Instance rather than this. Example: at 60 frames per second, seconds is about
        /// 0.0167, so speed falls by about 0.167 per frame and reaches -45 after about 4.5 s. The
        /// limit is checked before the step, so the final step can overshoot slightly below -45.
        /// </summary>
        public void update(GameTime gameTime)
        {
            
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The move uses the speed from before this frame's acceleration.
            Instance.translate(Instance.screenSpeed * seconds, 0, 0);

            if (Instance.screenSpeed > Camera2D.maxScreenSpeed)
            {
                Instance.screenSpeed += -10.0f * seconds;
            }
            
            

        }

        /// <summary>
        /// The right edge in world X is screenWidth minus the translation's X; with translation X
        /// at -300 it is 1580.
        /// </summary>
        public bool atEastScreenEdge(Entity entity)
        {
            if (entity.Location.X >= (Camera2D.screenWidth - Matrix.Translation.X))
            {
                return true;
            }
            return false;
        }

        public float eastScreenEdge()
        {
            return (Camera2D.screenWidth - Matrix.Translation.X);
        }

        /// <summary>
        /// The left edge in world X is the negated translation X; a translation of -300 gives 300.
        /// </summary>
        public bool atWestScreenEdge(Entity entity)
        {
            if (entity.Location.X <= (0 - Matrix.Translation.X))
            {
                return true;
            }
            return false;
        }

        public float westScreenEdge()
        {
            return 0 - Matrix.Translation.X;
        }

        /// <summary>
        /// Point test that is inclusive on all four bounds.
        /// </summary>
        public bool onScreen(Vector2 location)
        {
            if (location.X >= 0 - Matrix.Translation.X && location.X <= Camera2D.screenWidth - Matrix.Translation.X &&location.Y >= 0 - Matrix.Translation.Y && location.Y <= Camera2D.screenHeight - Matrix.Translation.Y) 
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// The box is Location plus or minus half the texture size (integer division, texture scale
        /// ignored), so the entity counts as visible while any part of that box overlaps the view.
        /// </summary>
        public bool onScreen(Entity entity)
        {
            int xHalf = entity.Texture.Width / 2;
            int yHalf = entity.Texture.Height / 2; 
            if (entity.Location.X + xHalf >= (0 - Matrix.Translation.X)  &&
                entity.Location.X - xHalf <= (Camera2D.screenWidth - Matrix.Translation.X) &&
                entity.Location.Y + yHalf >= (0 - Matrix.Translation.Y) &&
                entity.Location.Y - yHalf <= (Camera2D.screenHeight - Matrix.Translation.Y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same overlap test as the Entity overload, applied to a GameObject's Location and
        /// texture.
        /// </summary>
        public bool onScreen(GameObjects.GameObject gameObject)
        {
            int xHalf = gameObject.Texture.Width / 2;
            int yHalf = gameObject.Texture.Height / 2; 
            if (gameObject.Location.X + xHalf >= (0 - Matrix.Translation.X) &&
                gameObject.Location.X - xHalf <= (Camera2D.screenWidth - Matrix.Translation.X) &&
                gameObject.Location.Y + yHalf >= (0 - Matrix.Translation.Y) &&
                gameObject.Location.Y - yHalf <= (Camera2D.screenHeight - Matrix.Translation.Y))
            {
                return true;
            }
            return false;
        }

    }
}
