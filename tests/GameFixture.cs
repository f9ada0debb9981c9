/*
 * Runs one real game that every test in the "game" collection shares, and drives it from test code
 * instead of the game loop. The constructor points storage at a fresh temporary folder before the
 * game is built. It grabs the screen manager and the keyboard's private key list, then runs one
 * frame. After that, tests call Step, Press, Hold or StartAt to advance time. They read private
 * state through Field. Because the game and its managers persist between tests, each test sets up
 * the screens and data it needs through StartAt, StartLevel or ClearStorage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AlvaTec;
using CyraFen;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// One running game for all tests (its managers are process-wide singletons), stepped by the
    /// tests with a fixed frame time. Keys are fed to MonoGame's keyboard, so they reach the
    /// game's own input states; saves go to a temporary storage root.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public const string Container = "CattleCrashinSaveGame";

        /// <summary>
        /// Created once per fixture and deleted recursively in Dispose; SavePath and ClearStorage
        /// both work inside its Container subfolder.
        /// </summary>
        public readonly string Storage = Directory.CreateTempSubdirectory("alvatec-tests").FullName;
        public readonly CyraFenGame Game;
        public readonly GameScreen[] FirstScreens;
        public readonly ScreenManager Manager;
        readonly List<Keys> keyboard;
        TimeSpan total;

        public GameFixture()
        {
            // Must run before the game is constructed, so that every storage access the game makes
            // is rooted in the temporary folder rather than a real one.
            Environment.SetEnvironmentVariable(StorageDevice.RootVariable, Storage);
            Game = new CyraFenGame();
            Manager = Game.Components.OfType<ScreenManager>().Single();
            // Captured before the first frame runs, so it holds exactly the screens the game's
            // constructor added.
            FirstScreens = Manager.GetScreens();
            // Reads MonoGame's private static key list by reflection; keys added to it are then
            // reported as held by the keyboard state the game reads.
            keyboard = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // One frame lets the game finish its start-up before any test steps it.
            Game.RunOneFrame();
        }

        public GameScreen[] Screens
        {
            get { return Manager.GetScreens(); }
        }

        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                // Every frame lasts a fixed 17 ms, so runs repeat exactly; 40 frames are 680 ms
                // and 180 frames are 3.06 s of game time.
                TimeSpan frame = TimeSpan.FromMilliseconds(17);
                // Total time accumulates across all tests, because the fixture is shared.
                total += frame;
                GameTime time = new GameTime(total, frame);
                Manager.Update(time);
                // Clearing before Draw means a back-buffer read after Step shows only the last
                // frame drawn.
                Game.GraphicsDevice.Clear(Color.Black);
                Manager.Draw(time);
            }
        }

        /// <summary>
        /// The extra released frame makes the key's next press read as a new press rather than a
        /// held key.
        /// </summary>
        public void Press(Keys key)
        {
            Hold(key, 1);
            Step();
        }

        public void Hold(Keys key, int frames)
        {
            keyboard.Add(key);
            Step(frames);
            // List.Remove drops only one occurrence, so a key the test had already added stays
            // held.
            keyboard.Remove(key);
        }

        /// <summary>
        /// Replaces every screen with the given ones and lets them fade in.
        /// </summary>
        public void StartAt(params GameScreen[] start)
        {
            // Repeats until the manager reports no screens, working from a fresh snapshot each
            // pass.
            while (Manager.GetScreens().Length > 0)
                foreach (GameScreen screen in Manager.GetScreens())
                    Manager.RemoveScreen(screen);
            foreach (GameScreen screen in start)
                Manager.AddScreen(screen);
            // 40 frames (680 ms) are given for the new screens to finish fading in.
            Step(40);
        }

        internal CattleCrashers StartLevel(int level, long score = 0)
        {
            // Replaces the shared save data, so the new play screen starts at this level with this
            // score.
            LevelManager.SaveGameData = new SaveGameData { Level = level, Score = score };
            StartAt(new CattleCrashers());
            return Single<CattleCrashers>();
        }

        /// <summary>
        /// A baddy of the type entering at the east edge, where it goes live at once.
        /// </summary>
        internal static Animal Arrive(MyDataTypes.BaddyType type)
        {
            BaddyManager.getInstance().addPending(new MyDataTypes.MarkerBaddy { Type = type, ScreenEntry = MyDataTypes.Cardinal.East, ScreenPosition = 0.5f });
            // An update with a zero GameTime moves the pending baddy into the live list, where it
            // is the last entry.
            BaddyManager.getInstance().Update(new GameTime());
            return BaddyManager.getInstance().getLiveList().Last();
        }

        public T Single<T>()
        {
            return Screens.OfType<T>().Single();
        }

        public T Top<T>()
        {
            return Assert.IsType<T>(Screens.Last());
        }

        public string SavePath(string file)
        {
            return Path.Combine(Storage, Container, file);
        }

        public void ClearStorage()
        {
            if (Directory.Exists(Path.Combine(Storage, Container)))
                Directory.Delete(Path.Combine(Storage, Container), true);
        }

        /// <summary>
        /// Reads a private field of the object or of one of its base classes.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            // Walks up the base types because GetField on a derived type does not return private
            // fields declared in its bases.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            // Reached only when no class in the chain declares the field; the exception names the
            // object's runtime type.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        internal static string[] Entries(MenuScreen menu)
        {
            return Field<List<MenuEntry>>(menu, "menuEntries").Select(entry => entry.Text).ToArray();
        }

        public void Dispose()
        {
            // The game is disposed before its storage folder is deleted.
            Game.Dispose();
            Directory.Delete(Storage, true);
        }
    }
}
