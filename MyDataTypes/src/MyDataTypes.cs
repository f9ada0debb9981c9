using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;
namespace MyDataTypes
{

    public class CowSetup
    {
        public int Count;
        public int Speed;

    }
    public class BullSetup
    {
        public int Count;
        public int Speed;

    }


    //Notes on optional params
    //http://www.gamedev.net/topic/552906-xna-4-serialization-generic-list-optional-attribute/#entry4563536
    //https://msdn.microsoft.com/en-us/library/bb975988.aspx
    //XNA limitention still in place
    //Optional values are only deserialized if the reader supports it.Those cases are:
    //Custom types defined outside of XNA
    //Content items defined outside of XNA

    public class MarkerBaddy
    {
        /// <summary>
        /// One timed enemy appearance, placed at EntryTime from the ScreenEntry side.
        /// </summary>
        public BaddyType Type;
        public int Speed;
        public float EntryTime;
        public Vector2 Direction;
        public Cardinal ScreenEntry;//Declare spawn point
        public float ScreenPosition;

        //Not all baddies change screen position, it's ok to leave this out.
        [ContentSerializerAttribute(Optional = true)]
        public float ReverseAt = -1;

        /// <summary>
        /// When omitted from the file, the initializer keeps Scale at 1, so the baddy is drawn at
        /// its normal size.
        /// </summary>
        [ContentSerializerAttribute(Optional = true)]
        public float Scale = 1;

    }

    public class MarkerEffect
    {
        public int Start;
        public int Stop;
        public Effect PEffect;
        public Vector2 Position;

    }

    /// <summary>
    /// One scrolling layer, drawn from File and moved at Speed.
    /// </summary>
    public class Background
    {
        public string File;
        public float Speed;
        /// <summary>
        /// When omitted, the initializer leaves Repeats true, so a background tiles unless the file
        /// says otherwise.
        /// </summary>
        [ContentSerializerAttribute(Optional = true)]
        public bool Repeats = true;

    }


    //Notes on generic List usage with Content reader
    //http://forums.xna.com/forums/p/8452/51361.aspx#51361
    //Basically you can't use a generic list directly
    //http://stackoverflow.com/questions/1010589/variable-of-compile-time-generic-type-in-c-sharp
    public class Level
    {
        public string Name;
        public int DistanceToWin;
        public CowSetup CowSetup;
        public BullSetup BullSetup;
        public List<MarkerBaddy> MarkerBaddies;
        /// <summary>
        /// Optional, so a level with no weather leaves this list null rather than empty; readers
        /// must check for null.
        /// </summary>
        [ContentSerializerAttribute(Optional = true)]
        public List<MarkerEffect> MarkerEffects;
        public List<Background> Backgrounds;
        public SongName BGMusic;
        /// <summary>
        /// When omitted, BGColor keeps the enum default, Blue, because it is the first member.
        /// </summary>
        [ContentSerializerAttribute(Optional = true)]
        public BGColor BGColor;
    }

    public enum SongName
    {
        PenRose,
        StartScreen,
    }
    public enum BGColor
    {
        Blue,
        Black
    }
    public enum BaddyType
    {
        /// <summary>
        /// The trailing numbers are the underlying enum values; inserting or reordering members
        /// shifts them.
        /// </summary>
        Condor,//0
        Scorpion,//1
        Turtle,//2
        Bat,//3
        Buffalo,//4
        Bail//5
    }
    public enum Cardinal
    {
        North,
        South,
        East,
        West
    }
    public enum Effect
    {
        Rain,
        Snow,
        SnowStorm
    }
}
