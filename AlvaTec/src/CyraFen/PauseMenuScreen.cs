using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace CyraFen
{
    /// <summary>
    /// The pause menu replaces the main menu when the game is paused.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen()
            : base("Paused")
        {
            // As a popup, the gameplay screen stays underneath and keeps being drawn.
            IsPopup = true;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            // Resume reuses OnCancel, so it behaves like pressing cancel. Quit first asks for
            // confirmation.
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;
            this.ScreenManager.AddScreen(confirmQuitMessageBox);
        }

        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            // Replaces the screen stack with the background and main menu, by way of the loading
            // screen.
            LoadingScreen.Load(ScreenManager, false, new GameScreen[] { new BackgroundScreen(), new MainMenuScreen() });
        }


        #endregion

        #region Draw


        /// <summary>
        /// Draws the pause menu screen. This darkens down the gameplay screen
        /// that is underneath us, and then chains to the base MenuScreen.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Dims the paused game to two thirds of the transition alpha before the menu is drawn
            // on top.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            base.Draw(gameTime);
        }


        #endregion
    }
}
