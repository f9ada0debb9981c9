/*
 * Drives each feature the way a player would reach it, from the splash and Press Start through the
 * menus, play, dynamite, the tally and loading saves. Every test works on the shared GameFixture
 * game. Most tests first reset the screens with StartAt or StartLevel, and some also empty storage
 * with ClearStorage. Much of the game's state lives in static managers such as LevelManager and
 * Camera2D. Tests that change that kind of state restore it when later tests depend on it, as the
 * player index and the exit flag are restored here.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlvaTec;
using CyraFen;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test for each thing the game offers, started where the program starts it.
    /// </summary>
    [Collection("game")]
    public class JobTests
    {
        readonly GameFixture game;

        public JobTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Builds a table whose length equals the number of rows, with names and scores at the same
        /// index, for feeding LevelManager.HighScoreData directly.
        /// </summary>
        internal static HighScoreData Scores(params (string name, long score)[] rows)
        {
            HighScoreData data = new HighScoreData(rows.Length);
            for (int i = 0; i < rows.Length; i++)
            {
                data.PlayerName[i] = rows[i].name;
                data.Score[i] = rows[i].score;
            }
            return data;
        }

        static string LevelName(CattleCrashers play)
        {
            // The level's display name is read from the play screen's private level field.
            return GameFixture.Field<Level>(play, "level").Name;
        }

        [Fact]
        public void StartShowsTheSplashThenTheBackdropWithPressStart()
        {
            // Checks the screens the game started with, before any test replaced them.
            Assert.IsType<SplashScreen>(Assert.Single(game.FirstScreens));

            game.StartAt(new SplashScreen());
            Assert.IsType<SplashScreen>(Assert.Single(game.Screens));
            // 180 frames are about 3.06 s, long enough for the splash to hand over to the backdrop
            // and the Press Start screen.
            game.Step(180);

            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(PressStartScreen) }, game.Screens.Select(screen => screen.GetType()));
            Assert.Equal(new[] { "[Press Start]" }, GameFixture.Entries(game.Single<PressStartScreen>()));
        }

        [Fact]
        public void PressStartTakesThePadLoadsTheHighScoresAndOpensTheMainMenu()
        {
            game.ClearStorage();
            game.StartAt(new BackgroundScreen(), new PressStartScreen());
            CyraFen.InputState input = new CyraFen.InputState();
            // Only the second pad (index 1) presses A, so the test can see which pad took control.
            input.CurrentGamePadStates[1] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A);

            game.Single<PressStartScreen>().HandleInput(input);
            game.Step(3);

            // The pad that pressed becomes player one's index; it is put back to One because
            // LevelManager holds it for every later test.
            Assert.Equal(PlayerIndex.Two, LevelManager.playerIndex1);
            LevelManager.playerIndex1 = PlayerIndex.One;
            Assert.Equal(new long[] { 10000, 7000, 5000, 3000 }, LevelManager.HighScoreData.Score);
            Assert.Contains("<string>Buckaroo</string>", File.ReadAllText(game.SavePath("highscores.lst")));
            Assert.Equal("startScreen", MediaPlayer.Queue.ActiveSong.Name);
            game.Top<MainMenuScreen>();
        }

        [Fact]
        public void MainMenuMovesWrapsOpensEachEntryAndExitsOnlyWhenConfirmed()
        {
            game.StartAt(new BackgroundScreen(), new MainMenuScreen());
            MainMenuScreen menu = game.Single<MainMenuScreen>();

            // Up from the first entry wraps to entry 3, so the menu has four entries; Down from
            // there wraps back to 0.
            game.Press(Keys.Up);
            Assert.Equal(3, GameFixture.Field<int>(menu, "selectedEntry"));
            game.Press(Keys.Down);
            Assert.Equal(0, GameFixture.Field<int>(menu, "selectedEntry"));

            // Entry 1 opens the high scores, and Escape backs out; after the 40 frames of fade the
            // menu still has entry 1 selected, so one more Down reaches entry 2, the about screen.
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Top<HighScoreScreen>();
            game.Press(Keys.Escape);
            game.Step(40);
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Top<AboutScreen>();
            game.Press(Keys.Escape);
            game.Step(40);
            Assert.Same(menu, game.Screens.Last());

            // Escape on the main menu asks for confirmation, and Escape on that box cancels it
            // without asking the game to exit.
            game.Press(Keys.Escape);
            game.Top<MessageBoxScreen>();
            game.Press(Keys.Escape);
            game.Step(20);
            Assert.Same(menu, game.Screens.Last());
            Assert.False(GameFixture.Field<bool>(game.Game, "_shouldExit"));

            // Entry 3 is the exit entry; confirming it with Enter sets the game's private exit
            // flag.
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Top<MessageBoxScreen>();
            game.Press(Keys.Enter);
            Assert.True(GameFixture.Field<bool>(game.Game, "_shouldExit"));
            // The flag is cleared again so the shared game keeps running for the other tests.
            typeof(Game).GetField("_shouldExit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(game.Game, false);
        }

        [Fact]
        public void HighScoresListOneRowPerSavedScoreAndBackReturns()
        {
            // Two saved scores should give two "name: score" rows followed by Back.
            LevelManager.HighScoreData = Scores(("Ann", 900), ("Bob", 400));
            game.StartAt(new BackgroundScreen(), new MainMenuScreen());

            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            Assert.Equal(new[] { "Ann: 900", "Bob: 400", "Back" }, GameFixture.Entries(game.Top<HighScoreScreen>()));

            game.Press(Keys.Enter);
            game.Step(40);
            game.Top<MainMenuScreen>();
        }

        [Fact]
        public void CreditsDrawTheFourLinesAboveBack()
        {
            game.StartAt(new BackgroundScreen(), new MainMenuScreen());

            game.Press(Keys.Down);
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Step(40);

            Assert.Equal("Back", GameFixture.Entries(game.Top<AboutScreen>()).Last());
            // Four 100×25 back-buffer samples at x 380, 40 pixels apart from y 400; each needs
            // more than 50 of its 2500 pixels pure white to count as a drawn credit line.
            foreach (int y in new[] { 400, 440, 480, 520 })
            {
                Color[] line = new Color[100 * 25];
                game.Game.GraphicsDevice.GetBackBufferData(new Rectangle(380, y, 100, 25), line, 0, line.Length);
                Assert.True(line.Count(pixel => pixel == Color.White) > 50, "no credit line at " + y);
            }

            game.Press(Keys.Enter);
            game.Step(40);
            game.Top<MainMenuScreen>();
        }

        [Fact]
        public void PlayGameStartsLevelOneWhereTheViewScrollsAndTheHorseRides()
        {
            // With storage empty there is no save, so Play starts at level 1.
            game.ClearStorage();
            game.StartAt(new BackgroundScreen(), new MainMenuScreen());

            game.Press(Keys.Enter);
            game.Step(40);

            CattleCrashers play = game.Single<CattleCrashers>();
            Assert.Equal("Level 1: Dusty Trail", LevelName(play));
            // The fading message shows the same text as the level's name.
            Assert.Equal(LevelName(play), GameFixture.Field<string>(game.Single<FadingMessageScreen>(), "message"));
            game.Single<HUDScreen>();
            Assert.Equal("Pennsylvania Rose", MediaPlayer.Queue.ActiveSong.Name);

            Horse horse = GameFixture.Field<Horse>(play, "horse");
            float start = horse.Location.X;
            float edge = Camera2D.Instance.westScreenEdge();
            // Holding D for 30 frames (510 ms) should carry the horse more than 100 units east and
            // scroll the view, since the west edge grows.
            game.Hold(Keys.D, 30);

            Assert.True(Camera2D.Instance.westScreenEdge() > edge);
            Assert.True(horse.Location.X - start > 100);
        }

        [Fact]
        public void DynamiteArcsRightExplodesAndKillsABaddyInRangeForItsPoints()
        {
            CattleCrashers play = game.StartLevel(1);
            Animal scorpion = GameFixture.Arrive(BaddyType.Scorpion);
            Horse horse = GameFixture.Field<Horse>(play, "horse");
            // The scorpion is placed 240 units east of the horse, where the test expects the
            // thrown stick to land and explode.
            scorpion.Location = horse.Location + new Vector2(240, 0);

            game.Press(Keys.X);
            List<Dynamite> sticks = GameFixture.Field<List<Dynamite>>(play, "dynamite");
            // The stick starts above the horse (a smaller Y), and it is gone from the list after
            // 55 more frames.
            Assert.True(Assert.Single(sticks).Location.Y < horse.Location.Y);
            game.Step(55);

            Assert.Empty(sticks);
            Assert.False(scorpion.Alive);
            // The score starts at 0 from StartLevel, so 100 is the scorpion's value alone; a
            // floating score and explosion particles are also expected.
            Assert.Equal(100, LevelManager.SaveGameData.Score);
            Assert.NotEmpty(GameFixture.Field<List<ScoreManager.ScoreData>>(ScoreManager.getInstance(), "dataList"));
            Assert.NotEmpty(MercuryManager.Instance.explosionEffect.Particles);
        }

        [Fact]
        public void ACowEatsAHayBaleInReach()
        {
            CattleCrashers play = game.StartLevel(1);
            Animal bale = GameFixture.Arrive(BaddyType.Bail);

            // The bale is put 10 units east of the first cow, close enough to be eaten on the next
            // frame for 150 points.
            bale.Location = GameFixture.Field<Herd>(play, "cowHerd").herd[0].Location + new Vector2(10, 0);
            game.Step();

            Assert.False(bale.Alive);
            Assert.Equal(150, LevelManager.SaveGameData.Score);
        }

        [Fact]
        public void PauseFreezesPlayResumeContinuesAndQuitReturnsToTheMainMenu()
        {
            game.StartLevel(1);

            game.Press(Keys.Escape);
            game.Top<PauseMenuScreen>();
            float edge = Camera2D.Instance.westScreenEdge();
            // While paused, 30 frames leave the camera's west edge exactly where it was.
            game.Step(30);
            Assert.Equal(edge, Camera2D.Instance.westScreenEdge());

            // Enter picks the first pause entry, resume, and ten frames later the view has
            // scrolled on.
            game.Press(Keys.Enter);
            game.Step(10);
            Assert.True(Camera2D.Instance.westScreenEdge() > edge);

            game.Press(Keys.Escape);
            game.Step(30);
            // The second pause entry asks to quit; confirming it and waiting 150 frames leaves
            // only the backdrop and the main menu.
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Top<MessageBoxScreen>();
            game.Press(Keys.Enter);
            game.Step(150);

            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, game.Screens.Select(screen => screen.GetType()));
        }

        [Fact]
        public void PassingDistanceToWinTalliesTheHerdsAndSavesTheNextLevel()
        {
            game.ClearStorage();
            CattleCrashers play = game.StartLevel(1);
            Herd bulls = GameFixture.Field<Herd>(play, "bullHerd");
            Herd cows = GameFixture.Field<Herd>(play, "cowHerd");
            // Each bull is worth 500 and each cow 300, counted from the herd sizes at the start of
            // the level.
            int expected = 500 * bulls.GetSize() + 300 * cows.GetSize();

            // Moving the camera by DistanceToWin, and both herds with it, reaches the win line in
            // one frame without losing any animals off screen.
            Camera2D.Instance.translate(-LevelManager.DistanceToWin, 0, 0);
            bulls.changeLocation(new Vector2(LevelManager.DistanceToWin, 0));
            cows.changeLocation(new Vector2(LevelManager.DistanceToWin, 0));
            game.Step();
            game.Top<TallyScoreScreen>();
            // 200 frames let the tally count every animal before the score is compared.
            game.Step(200);
            Assert.Equal(expected, LevelManager.SaveGameData.Score);

            game.Press(Keys.Enter);
            game.Step(40);
            // Continuing saves the next level to savegame.sav and starts it.
            Assert.Contains("<Level>2</Level>", File.ReadAllText(game.SavePath("savegame.sav")));
            Assert.Equal("Level 2: Scorpion Gulch", LevelName(game.Single<CattleCrashers>()));
        }

        [Fact]
        public void PlayGameContinuesAtTheSavedLevelWithTheSavedScore()
        {
            // Level 3 with score 1234 is written to storage, and a frame runs before the in-memory
            // data is cleared, so the Play entry below can only get it back by loading it.
            LevelManager.SaveGameData = new SaveGameData { Level = 3, Score = 1234 };
            LevelManager.SaveGame();
            game.Step();
            LevelManager.SaveGameData = new SaveGameData();
            game.StartAt(new BackgroundScreen(), new MainMenuScreen());

            game.Press(Keys.Enter);
            game.Step(40);

            Assert.Equal("Level 3: Buffalo Plains", LevelName(game.Single<CattleCrashers>()));
            Assert.Equal(1234, LevelManager.SaveGameData.Score);
        }

        [Fact]
        public void NoPlayerCanBuyTheGameWhileNoGamerIsSignedIn()
        {
            // Covers all four player indices in turn.
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
                Assert.False(player.CanBuyGame());
        }
    }
}
