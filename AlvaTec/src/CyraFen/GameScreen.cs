/*
 * Serves as the base class for screens run by ScreenManager, handling the fade in and fade out
 * that every screen shares. transitionPosition runs from 1 (fully hidden) to 0 (fully shown).
 * Update moves it each frame according to whether the screen is exiting, covered or uncovered, and
 * sets ScreenState to match. ExitScreen either removes the screen at once or flags it, so Update
 * fades it off and removes it when the fade ends.
 */
using System;
using AlvaTec;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace CyraFen
{
    public abstract class GameScreen
    {
        TimeSpan transitionOnTime = TimeSpan.Zero;
        TimeSpan transitionOffTime = TimeSpan.Zero;
        /// <summary>
        /// Starts at 1 so a new screen fades in from hidden.
        /// </summary>
        float transitionPosition = 1;
        bool isPopup;
        bool isOverlay;
        ScreenState screenState;
        bool isExiting;
        bool otherScreenHasFocus;
        ScreenManager screenManager;

        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }
        public bool IsOverlay
        {
            get { return isOverlay; }
            protected set { isOverlay = value; }
        }
        public TimeSpan TransitionOnTime 
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }        
        }
        public TimeSpan TransitionOffTime 
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }
        public float TransitionPosition 
        {
            get { return transitionPosition; }
            protected set { transitionPosition = value; }
        }
        public byte TransitionAlpha
        {
            // Inverts the position into an alpha; 0.25 gives 255 - 63.75, truncated to 191.
            get { return (byte)(255 - transitionPosition * 255); }
        }
        public ScreenState ScreenState
        {
            get { return screenState; }
            protected set { screenState = value; }
        }
        public bool IsExiting
        {
            get { return isExiting; }
            protected internal set { isExiting = value; }
        }
        public bool IsActive
        {
            get
            {
                // Uses the focus flag stored by the last Update call.
                return !otherScreenHasFocus &&
                    (screenState == ScreenState.TransitionOn ||
                     screenState == ScreenState.Active);
            }
        }
        public bool IsScreenStateActive
        {
            get
            {
                return screenState == ScreenState.Active;
            }
        }
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        protected GameScreen(){
        }

        public virtual void LoadContent() { 
        }

        public virtual void UnloadContent(){ 
        }

        public virtual void Enter(){
        }

        public virtual void Exit(){ 
        }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                screenState = ScreenState.TransitionOff;

                // The screen stays in TransitionOff until the fade reaches 1, then the manager is
                // asked to remove it.
                if (!UpdateTransition(gameTime, transitionOffTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                if (UpdateTransition(gameTime, transitionOffTime, 1))
                    screenState = ScreenState.TransitionOff;
                else
                    screenState = ScreenState.Hidden;
            }
            else
            {
                if (UpdateTransition(gameTime, transitionOnTime, -1))
                    screenState = ScreenState.TransitionOn;
                else
                    screenState = ScreenState.Active;
            }
        }

        private bool UpdateTransition(GameTime gameTime,
                          TimeSpan time, int direction)
        {
            float transitionDelta;

            // A frame with no elapsed time reports that the transition is still running, without
            // moving the position.
            if (gameTime.ElapsedGameTime.TotalMilliseconds <= 0)
                return true;

            // A zero duration jumps the whole way in one frame. Otherwise a 16.7 ms frame over a
            // 0.5 s fade moves 0.033, so the fade takes about 30 frames.
            if (time == TimeSpan.Zero)
                transitionDelta = 1;
            else
                transitionDelta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);

            transitionPosition += transitionDelta * direction;

            // Did we reach the end of the transition?
            if ((transitionPosition <= 0) || (transitionPosition >= 1))
            {
                // Clamping keeps any overshoot from leaving the position outside 0 to 1.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }

            // Otherwise we are still busy transitioning.
            return true;
        }

        public virtual void HandleInput(InputState input)
        {
            
        }

        public virtual void Draw(GameTime gameTime)
        {

        }

        public void ExitScreen()
        {
            // With no fade-out time the screen goes immediately; otherwise Update handles the fade
            // and the removal.
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
            else
                isExiting = true;
        }
    }
}
