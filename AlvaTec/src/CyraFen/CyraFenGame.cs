/*
 * Sets up a 1280 by 720 window and registers the gamer services, screen manager and safe-area
 * overlay components, starting with a splash screen. Draw clears to black and then lets the
 * components draw.
 */
using CyraFen;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlvaTec;

namespace CyraFen
{
    public class CyraFenGame : Microsoft.Xna.Framework.Game
    {
        ScreenManager screenManager;
        /// <summary>
        /// Static so other classes can reach the device manager; it is assigned in the constructor.
        /// </summary>
        public static GraphicsDeviceManager GraphicsDeviceManager { get; set; }
       
        public CyraFenGame()
        {
            Content.RootDirectory = "Content";

            GraphicsDeviceManager = new GraphicsDeviceManager(this);
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));

            GraphicsDeviceManager.PreferredBackBufferWidth = 1280;
            GraphicsDeviceManager.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            screenManager.AddScreen(new SplashScreen());
            Components.Add(new SafeAreaOverlay(this));
        }

        
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDeviceManager.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
            
        }
    }
}
