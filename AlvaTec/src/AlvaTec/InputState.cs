/*
 * Polls the keyboard and one gamepad, keeping this frame's and the previous frame's snapshots.
 * Update must run once per frame before the properties are read, since the edge-triggered ones
 * compare current against last. Movement properties return axis values in [-1, 1], with keys and
 * D-pad taking precedence over analog input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AlvaTec
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of both input devices, and implements query
    /// properties for high level input actions such as "move up through the menu"
    /// or "pause the game".
    /// </summary>
    public class InputState
    {
       
        public KeyboardState CurrentKeyState;
        public GamePadState CurrentPadState;

        public KeyboardState LastKeyState;
        public GamePadState LastPadState;
        /// <summary>
        /// The pad polled by Update and by the live D-pad checks in the movement properties.
        /// </summary>
        private PlayerIndex playerIndex;
        public InputState(PlayerIndex index)
        {
            playerIndex = index;
        }
        /// <summary>
        /// Screen Y grows downward, so up gives -1 and the stick's Y, positive when pushed up, is
        /// negated; if both W and S are held, up wins.
        /// </summary>
        public float MoveHorseY
        {
            get
            { 
                // These D-pad checks call GamePad.GetState directly rather than reading the
                // CurrentPadState snapshot.
                if (CurrentKeyState.IsKeyDown(Keys.W) ||
                GamePad.GetState(playerIndex).IsButtonDown(Buttons.DPadUp))
                {
                    return -1;
                }
                else if (CurrentKeyState.IsKeyDown(Keys.S) ||
                GamePad.GetState(playerIndex).IsButtonDown(Buttons.DPadDown))
                {
                    return 1;
                }
                return -CurrentPadState.ThumbSticks.Left.Y;

            }

        }
        /// <summary>
        /// A beats D when both are held; with neither key nor D-pad, the raw left stick X is
        /// returned.
        /// </summary>
        public float MoveHorseX
        {
            get
            {
                if (CurrentKeyState.IsKeyDown(Keys.A) ||
                    GamePad.GetState(playerIndex).IsButtonDown(Buttons.DPadLeft))
                {
                    return -1;
                }
                else if (CurrentKeyState.IsKeyDown(Keys.D) ||
                GamePad.GetState(playerIndex).IsButtonDown(Buttons.DPadRight))
                {
                    return 1;
                }
                return CurrentPadState.ThumbSticks.Left.X;

            }
        }
        public float SliderMove
        {

            get
            {
                if (CurrentKeyState.IsKeyDown(Keys.Left) || CurrentPadState.IsButtonDown(Buttons.DPadLeft))
                    return -1;
                if (CurrentKeyState.IsKeyDown(Keys.Right) || CurrentPadState.IsButtonDown(Buttons.DPadRight))
                    return 1;
                else
                {
                    // Triggers each range 0 to 1, so a full right trigger gives 1, a full left
                    // gives -1, and both fully pressed cancel to 0.
                    return -CurrentPadState.Triggers.Left + CurrentPadState.Triggers.Right;
                }

            }
        }

        public bool Exit
        {
            get
            {
                // && binds tighter than ||, so this is a new Escape press, or a Back button
                // pressed now that was released last frame.
                return IsNewKeyPress(Keys.Escape) || CurrentPadState.Buttons.Back == ButtonState.Pressed
                    && LastPadState.Buttons.Back == ButtonState.Released;
            }

        }

        public bool ResetDistances
        {
            get
            {
                return IsNewKeyPress(Keys.B) || CurrentPadState.Buttons.B == ButtonState.Pressed &&
                    LastPadState.Buttons.B == ButtonState.Released;
            }
        }

        public bool TossDynamite
        {
            get
            {
                return (IsNewKeyPress(Keys.X) || CurrentPadState.Buttons.X == ButtonState.Pressed &&
                    LastPadState.Buttons.X == ButtonState.Released);
            }
        }

        /// <summary>
        /// Up and Down fire once per press, unlike the movement properties, which report a held
        /// input every frame.
        /// </summary>
        public bool Up
        {
            get
            {
                return (IsNewKeyPress(Keys.Up) || CurrentPadState.DPad.Up == ButtonState.Pressed &&
                    LastPadState.DPad.Up == ButtonState.Released);
            }
        }
        public bool Down
        {
            get
            {
                return (IsNewKeyPress(Keys.Down) || CurrentPadState.DPad.Down == ButtonState.Pressed &&
                    LastPadState.DPad.Down == ButtonState.Released);
            }
        }

        /// <summary>
        /// The same Escape and Back checks as Exit plus a new Start press, so one Escape press
        /// makes both true.
        /// </summary>
        public bool PauseGame
        {
            get
            {
                return IsNewKeyPress(Keys.Escape) || CurrentPadState.Buttons.Back == ButtonState.Pressed &&
                    LastPadState.Buttons.Back == ButtonState.Released || CurrentPadState.Buttons.Start == ButtonState.Pressed &&
                    LastPadState.Buttons.Start == ButtonState.Released;
            }
        }

        public void Update()
        {
            // Copying before polling makes Last hold the previous frame; doing it after would
            // leave both equal and every IsNewKeyPress false.
            LastKeyState = CurrentKeyState;
            LastPadState = CurrentPadState;

            CurrentKeyState = Keyboard.GetState();
            CurrentPadState = GamePad.GetState(playerIndex);
        }

        /// <summary>
        /// True only on the first frame a key is down; holding it yields false afterward.
        /// </summary>
        private bool IsNewKeyPress(Keys key)
        {
            return (CurrentKeyState.IsKeyDown(key) &&
                    LastKeyState.IsKeyUp(key));
        }
    }

}
