/*
 * Carries the player's name, running score and level, with Score starting at 0 and Level at 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace AlvaTec
{
    public class SaveGameData
    {
        public string PlayerName;
        public long Score;

        public int Level = 1;

        public SaveGameData() {
        }
    }
}
