using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace CyraFen
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of the input devices, and implements query
    /// properties for high level input actions such as "move up through the menu"
    /// or "pause the game".
    /// </summary>
    public class InputState
    {
        /// <summary>
        /// One slot per PlayerIndex value; the loops cast 0..MaxInputs-1 to PlayerIndex, so this
        /// must not exceed the four players the enum defines.
        /// </summary>
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        private PlayerIndex playerIndex;
        private bool indexSet;
        /// <summary>
        /// Constructs a new input state.
        /// </summary>
        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];
            
            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];            
        }

        /// <summary>
        /// Returns true if menu up command has been triggered by the player.
        /// </summary>
        public bool MenuUp
        {
            get { return IsNewKeyPress(Keys.Up) || IsNewButtonPress(Buttons.DPadUp) ||
                                                   IsNewButtonPress(Buttons.LeftThumbstickUp); }
        }

        /// <summary>
        /// Returns true if menu down command has been triggered by the player.
        /// </summary>
        public bool MenuDown
        {
            get { return IsNewKeyPress(Keys.Down) || IsNewButtonPress(Buttons.DPadDown) ||
                                                     IsNewButtonPress(Buttons.LeftThumbstickDown); }
        }


        /// <summary>
        /// Returns true if menu select command has been triggered by the player.
        /// </summary>
        public bool MenuSelect
        {
            get { return IsNewKeyPress(Keys.Space) || IsNewKeyPress(Keys.Enter) ||
                         IsNewButtonPress(Buttons.A) || IsNewButtonPress(Buttons.Start); }
        }

        /// <summary>
        /// Returns true if menu cancel command has been triggered by the player.
        /// </summary>
        public bool MenuCancel
        {
            get { return IsNewKeyPress(Keys.Escape) || IsNewButtonPress(Buttons.B) ||
                                                       IsNewButtonPress(Buttons.Back); }
        }

        /// <summary>
        /// Returns true if pause game command has been triggered by the player.
        /// </summary>
        public bool PauseGame
        {
            // Escape and Back are also in MenuCancel, so one press of either satisfies both
            // properties in the same frame.
            get { return IsNewKeyPress(Keys.Escape) || IsNewButtonPress(Buttons.Back) ||
                                                       IsNewButtonPress(Buttons.Start); }
        }

        
        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update()
        {

            // Last must be copied before Current is overwritten; in the other order Last would
            // equal Current and no press would ever count as new.
            for (int i = 0; i < MaxInputs; i++)
            { 
            LastKeyboardStates[i] = CurrentKeyboardStates[i];
            LastGamePadStates[i] = CurrentGamePadStates[i];

            CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
            CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }

        }


        /// <summary>
        /// Helper for checking if a key was newly pressed during this update.
        /// Until a player index has been set, input from any player is accepted.
        /// </summary>
        public bool IsNewKeyPress(Keys key)
        {
            // Until setPlayerIndex is called, a press on any of the four slots counts; after that,
            // only the chosen player's does.
            if (!indexSet)
            {
                for (int i = 0; i < MaxInputs; i++)
                {
                    if(IsNewKeyPress(key,(PlayerIndex)i))
                    {
                        return true;
                    }
                }
            }
            else if (IsNewKeyPress(key, playerIndex))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// A press is new only if the key is down now and was up on the previous Update, so holding
        /// a key fires once. On the first Update the previous states are default values with
        /// nothing pressed, so a key already held then counts as new.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex playerIndex)
        {
          return (CurrentKeyboardStates[(int)playerIndex].IsKeyDown(key) &&
                    LastKeyboardStates[(int)playerIndex].IsKeyUp(key));
        }

        /// <summary>
        /// Helper for checking if a button was newly pressed during this update.
        /// Until a player index has been set, input from any player is accepted.
        /// </summary>
        public bool IsNewButtonPress(Buttons button)
        {
            if (!indexSet)
            {
                for (int i = 0; i < MaxInputs; i++)
                {
                    if (IsNewButtonPress(button, (PlayerIndex)i))
                    {
                        return true;
                    }
                }
            }
            else if (IsNewButtonPress(button, playerIndex))
            {
                return true;
            }

            return false;

        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex playerIndex)
        {
            return (CurrentGamePadStates[(int)playerIndex].IsButtonDown(button) &&
                   LastGamePadStates[(int)playerIndex].IsButtonUp(button));
        }
        /// <summary>
        /// Checks for a "menu select" input action by the given player.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex playerIndex)
        {
            return (IsNewKeyPress(Keys.Space, playerIndex) ||
                    IsNewKeyPress(Keys.Enter, playerIndex) ||
                    IsNewButtonPress(Buttons.A, playerIndex) ||
                    IsNewButtonPress(Buttons.Start, playerIndex));
        }


        /// <summary>
        /// Checks for a "menu cancel" input action by the given player.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex playerIndex)
        {
            return (IsNewKeyPress(Keys.Escape, playerIndex) ||
                    IsNewButtonPress(Buttons.B, playerIndex) ||
                    IsNewButtonPress(Buttons.Back, playerIndex));
        }

        /// <summary>
        /// Nothing in this class clears indexSet, so once a player is chosen the choice lasts for
        /// the life of this object.
        /// </summary>
        internal void setPlayerIndex(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
            indexSet = true;
        }

    }
}
