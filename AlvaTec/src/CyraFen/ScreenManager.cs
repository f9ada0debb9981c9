#region Using Statements
using System.Diagnostics;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace CyraFen
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. 
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// Kept in draw order, bottom to top; the last screen is the topmost.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// A per-frame copy, so screens can be added or removed during Update without changing the
        /// list being walked.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        SpriteBatch spriteBatch;
        SpriteFont font;
        Texture2D blankTexture;
        Texture2D buttonA;
        Texture2D buttonB;

        bool isInitialized;

        bool traceEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// A default SpriteBatch shared by all the screens. This saves
        /// each screen having to bother creating their own local instance.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        public Texture2D ButtonA
        {
            get { return buttonA; }
        }

        public Texture2D ButtonB
        {
            get { return buttonB; }
        }

        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }

        /// <summary>
        /// If true, the manager prints out a list of all the screens
        /// each time it is updated. This can be useful for making sure
        /// everything is being added and removed at the right times.
        /// </summary>
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // base.Initialize loads content, so screens added before this point load in
            // LoadContent; screens added after it load in AddScreen.
            isInitialized = true;
        }

        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            ContentManager content = Game.Content;

            // The sound manager is loaded here, before any screen's content.
            AlvaTec.SoundManager.getInstance().LoadContent(content);

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("menufont");
            blankTexture = content.Load<Texture2D>("blank");
            buttonA = content.Load<Texture2D>("xboxControllerButtonA");
            buttonB = content.Load<Texture2D>("xboxControllerButtonB");

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates all the screens. Removes any screens that have been 
        /// transitioned off and are no longer visible.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();
            // LevelManager is updated every frame, whichever screen is on top.
            AlvaTec.LevelManager.Update(gameTime);

         
            
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // While the game window is inactive, no screen receives input.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            
            //Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                // Screens are taken from the end, so they are visited topmost first.
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Only screens transitioning on or fully active can take input or cover the
                // screens below them.
                if ((screen.ScreenState == ScreenState.TransitionOn) ||
                    (screen.ScreenState == ScreenState.Active))
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!screen.IsOverlay)
                    {
                        // Only the topmost non-overlay screen gets input. Once it has, every
                        // screen below sees otherScreenHasFocus as true.
                        if (!otherScreenHasFocus)
                        {
                            screen.HandleInput(input);

                            otherScreenHasFocus = true;
                        }

                        // If this is an active non-popup, inform any subsequent
                        // screens that they are covered by it.
                        if (!screen.IsPopup)
                            coveredByOtherScreen = true;
                    }
               

            }
                
        }
            
            // Print debug trace?
            if (traceEnabled)
                TraceScreens();
        }


        /// <summary>
        /// Prints a list of all the screens, for debugging.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
            {
                screenNames.Add(screen.GetType().Name);
            }


            Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }

        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            // Drawn bottom to top, so higher screens paint over lower ones; hidden screens are
            // skipped.
            foreach (GameScreen screen in screens) {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen) {
            screen.ScreenManager = this;
            // Cleared so that a screen added again after exiting is treated as live.
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Added at the end, so it becomes the topmost screen and gets input first on the next
            // update.
            screens.Add(screen);

            screen.Enter();
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen) {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized) {
                // Content is unloaded before Exit and before removal from the lists.
                screen.UnloadContent();
            }

            screen.Exit();

            screens.Remove(screen);
            // Also removed from the pending copy, so a screen removed mid-frame is not updated
            // later in that frame.
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens() {
            // A copy; changing the returned array does not add or remove screens.
            return screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha) {
            // Expects alpha from 0 to 255. The byte cast keeps only the low 8 bits, so 256 would
            // draw fully transparent.
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color((byte)0, (byte)0, (byte)0, (byte)alpha));

            spriteBatch.End();
        }
        #endregion

    }
}
