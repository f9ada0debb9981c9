/*
 * Lazily created shared instance holding songs and sound effects keyed by enum. LoadContent fills
 * the dictionaries and must run before any play call, because the lookups index them directly.
 * Songs play through the shared MediaPlayer, so starting one replaces the current song. Update
 * also plays a cow moo at random intervals, counted in milliseconds of game time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using MyDataTypes;

namespace AlvaTec
{
    class SoundManager
    {
        //Singleton Attributes
        private static SoundManager instance = null;


        protected Random random;
        private static int MIN_MOOING_TIME = 8000;
        private static int MAX_MOOING_TIME = 15000;

        float elaspedMooingTime;
        /// <summary>
        /// This starts at the minimum, so the first moo plays once just over 8000 ms of game time
        /// have passed, and later waits are chosen in Update.
        /// </summary>
        float mooingTime = MIN_MOOING_TIME;

        public enum SoundEffectName 
        {
            CowMooing,
            Explosion, 
            MenuSelect, 
        }

        Dictionary<SongName, Song> songList = new Dictionary<SongName,Song>();
        Dictionary<SoundEffectName, SoundEffect> soundEffectList = new Dictionary<SoundEffectName,SoundEffect>();

        private SoundManager()
        {
            random = new Random();
        }

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new SoundManager();
            }
            return instance;
        }

        public void LoadContent(ContentManager content)
        {
           
            Song song = content.Load<Song>("Sounds\\Pennsylvania Rose");
            // Dictionary.Add rejects a repeated key, so LoadContent can succeed only once on this
            // shared instance.
            songList.Add(SongName.PenRose, song);

            song = content.Load<Song>("Sounds\\startScreen");
            songList.Add(SongName.StartScreen, song);

            SoundEffect sEffect = content.Load<SoundEffect>("Sounds\\cowMooing");
            soundEffectList.Add(SoundEffectName.CowMooing, sEffect);

            sEffect = content.Load<SoundEffect>("Sounds\\explosion");
            soundEffectList.Add(SoundEffectName.Explosion, sEffect);

            sEffect = content.Load<SoundEffect>("Sounds\\menuSelect");
            soundEffectList.Add(SoundEffectName.MenuSelect, sEffect);

        }

        public void playSoundEffect(SoundEffectName name)
        {
            soundEffectList[name].Play();
        }
        
        public void playSong(SongName name, bool repeats)
        {
            // IsRepeating is set before Play so that the new song loops or not as requested.
            MediaPlayer.IsRepeating = repeats;
            MediaPlayer.Play(songList[name]);
        }

        public void stopSong()
        {
            MediaPlayer.Stop();
        }

        public void Update(GameTime gameTime)
        {
            float elapsedTimeMilliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            //Play cow mooing after random bout of time 
            elaspedMooingTime += elapsedTimeMilliseconds;
          
                // Frame times add up until they exceed mooingTime; then a moo plays, the sum
                // resets to zero with any overshoot dropped, and the next wait is picked. For
                // example, a random 0.5 gives 8000 + 0.5 * 7000 = 11500 ms.
                if (elaspedMooingTime > mooingTime)
                {
                    getInstance().playSoundEffect(AlvaTec.SoundManager.SoundEffectName.CowMooing);
                    elaspedMooingTime = 0;
                    mooingTime = MathHelper.Lerp(MIN_MOOING_TIME, MAX_MOOING_TIME, (float)random.NextDouble());
                }
           
            

        }
    }
}
