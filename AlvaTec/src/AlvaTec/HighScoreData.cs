/*
 * Holds a fixed-size high score table as parallel arrays. Index i of PlayerName, Score and Level
 * describes one entry, and Count equals the array length.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AlvaTec
{
    /// <summary>
    /// A simple struct to hold HighScore data.
    /// </summary>
    public struct HighScoreData
    {
        public string[] PlayerName;
        public long[] Score;
        public int[] Level;
        public int Count;
        public HighScoreData(int count)
        {
            PlayerName = new string[count];
            Score = new long[count];
            Level = new int[count];
            Count = count;
        }
    }
}
