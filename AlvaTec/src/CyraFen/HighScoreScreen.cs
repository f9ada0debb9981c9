using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace CyraFen
{
    /// <summary>
    /// Menu screen that lists the high scores.
    /// </summary>
    class HighScoreScreen : MenuScreen
    {
       
        #region Initialization

      

        /// <summary>
        /// Constructor.
        /// </summary>
        public HighScoreScreen()
            : base("High Scores")
        {

            // Create our menu entries.
             backMenuEntry = new MenuEntry("Back");

            // Hook up menu event handlers.
            backMenuEntry.Selected += OnCancel;

            AlvaTec.HighScoreData highScoreData = AlvaTec.LevelManager.HighScoreData;
            
            for(int i = 0; i < highScoreData.Count; i++)
            {
                // Each score row is added as a menu entry, so it is shown with the same layout as
                // the Back entry.
                MenuEntries.Add(new MenuEntry(highScoreData.PlayerName[i] + ": " + highScoreData.Score[i]));
            }

           // Add entries to the menu.
            MenuEntries.Add(backMenuEntry);

            // Back is added last, at index Count: with 5 scores the cursor starts at index 5.
            selectedEntry = highScoreData.Count;
            

        }


        #endregion

        #region Handle Input

        private MenuEntry backMenuEntry;

        /// <summary>
        /// Replaces the base handling with no up or down movement, so the selection stays on Back
        /// and select runs its handler, OnCancel.
        /// </summary>
        public override void HandleInput(InputState input)
        {

            // Selecting activates the back entry; cancelling leaves the screen
            if (input.MenuSelect == true)
            {
                this.OnSelectEntry(selectedEntry);
            }
            else 
            {
                if (input.MenuCancel == true)
                {
                    this.OnCancel();
                }
            }

        }


        #endregion



    }
}
