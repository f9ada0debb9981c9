/*
 * Tests the rules that play and the menus depend on, one at a time. The screen, input and save
 * tests use the shared game through the fixture. The flocking tests build loose Cow and Horse
 * objects with textures from the game's content and call ResetThink, ReactTo and Update directly
 * with a 17 ms GameTime. The camera, background, weather, score and tumbleweed tests work on
 * singletons such as Camera2D.Instance, so most of them reset or translate the camera first and
 * read the result as absolute positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlvaTec;
using CyraFen;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that play and the menus rest on, grouped by the part that holds them.
    /// </summary>
    [Collection("game")]
    public class RuleTests
    {
        readonly GameFixture game;
        /// <summary>
        /// A single 17 ms step whose total time is zero, used wherever a rule is driven outside the
        /// fixture's Step.
        /// </summary>
        readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(17));

        public RuleTests(GameFixture game)
        {
            this.game = game;
        }

        Texture2D Texture(string name)
        {
            return game.Game.Content.Load<Texture2D>(name);
        }

        Cow NewCow(float x, float y, Vector2 direction)
        {
            // Each test cow is built from the shared game's cow sprite with the given heading and
            // position.
            return new Cow(Texture("sprites\\Cow"), direction, new Vector2(x, y), 100);
        }

        static AIParameters Flocking()
        {
            // Detection reaches 150 units and separation 50, so a neighbour 20 units away is
            // pushed from, and one 100 units away is drawn toward.
            return new AIParameters { detectionDist = 150, separationDist = 50, moveInFlockDirInfluence = 1, perMemberWeight = 1, perDangerWeight = 100 };
        }

        #region Screens and input

        [Fact]
        public void ScreensFadeInOverTheirTimeAndLeaveOnlyOnceFadedOut()
        {
            game.StartAt();
            BackgroundScreen screen = new BackgroundScreen();
            game.Manager.AddScreen(screen);

            // 15 frames (255 ms) should put the fade near its halfway point, and 31 frames (527
            // ms) should finish it at full alpha 255.
            game.Step(15);
            Assert.Equal(ScreenState.TransitionOn, screen.ScreenState);
            Assert.InRange(screen.TransitionPosition, 0.45f, 0.55f);
            game.Step(16);
            Assert.Equal(ScreenState.Active, screen.ScreenState);
            Assert.Equal(255, screen.TransitionAlpha);

            // Leaving takes the same time: after 15 frames the screen is still listed, and after
            // 31 it is gone.
            screen.ExitScreen();
            game.Step(15);
            Assert.Contains(screen, game.Screens);
            game.Step(16);
            Assert.DoesNotContain(screen, game.Screens);

            // A HUD built with null herds is removed as soon as ExitScreen is called, with no
            // fade-out frames.
            Herd none = null;
            HUDScreen hud = new HUDScreen(ref none, ref none);
            game.Manager.AddScreen(hud);
            hud.ExitScreen();
            Assert.DoesNotContain(hud, game.Screens);
        }

        [Fact]
        public void OnlyTheTopScreenTakesInputAndOnlyAScreenThatIsNoPopupHidesThoseBelow()
        {
            game.StartAt(new BackgroundScreen(), new MainMenuScreen());
            MainMenuScreen menu = game.Single<MainMenuScreen>();

            // A message box over the menu takes the Down key, so the menu keeps entry 0, yet the
            // menu stays Active beneath the popup.
            game.Manager.AddScreen(new MessageBoxScreen("?"));
            game.Step(40);
            game.Press(Keys.Down);
            Assert.Equal(0, GameFixture.Field<int>(menu, "selectedEntry"));
            Assert.Equal(ScreenState.Active, menu.ScreenState);

            // A full screen such as the about screen does push the menu into the Hidden state.
            game.Manager.AddScreen(new AboutScreen());
            game.Step(40);
            Assert.Equal(ScreenState.Hidden, menu.ScreenState);
        }

        [Fact]
        public void AMenuKeyCountsOnceAndOnlyForTheChosenPlayer()
        {
            CyraFen.InputState input = new CyraFen.InputState();
            // With no player chosen, Enter from any keyboard, here slot 2, counts as select.
            input.CurrentKeyboardStates[2] = new KeyboardState(Keys.Enter);
            Assert.True(input.MenuSelect);

            // Holding the same key into a second state is not a new press, so select is false.
            input.LastKeyboardStates[2] = input.CurrentKeyboardStates[2];
            Assert.False(input.MenuSelect);

            input.LastKeyboardStates[2] = new KeyboardState();
            // Once player one is chosen, Enter on slot 2 no longer counts.
            input.setPlayerIndex(PlayerIndex.One);
            Assert.False(input.MenuSelect);

            // Escape on player one's keyboard is read both as cancel and as pause.
            input.CurrentKeyboardStates[0] = new KeyboardState(Keys.Escape);
            Assert.True(input.MenuCancel);
            Assert.True(input.PauseGame);
        }

        [Fact]
        public void PlayKeysSteerTheHorseWithUpAndLeftWinningAndThrowOncePerPress()
        {
            AlvaTec.InputState input = new AlvaTec.InputState(PlayerIndex.One);
            // W and S are both held, and so are A and D, which checks which direction wins when
            // opposite keys are held.
            input.CurrentKeyState = new KeyboardState(Keys.W, Keys.S, Keys.A, Keys.D, Keys.X);

            // Opposite keys resolve to -1 on both axes: up and left win.
            Assert.Equal(-1, input.MoveHorseY);
            Assert.Equal(-1, input.MoveHorseX);
            Assert.True(input.TossDynamite);

            // With X held in the last state too, no second toss is reported.
            input.LastKeyState = input.CurrentKeyState;
            Assert.False(input.TossDynamite);
        }

        #endregion

        #region Saving

        [Fact]
        public void AMissingOrUnreadableSaveStartsAtLevelOne()
        {
            game.ClearStorage();
            // Level 5 is set first so that reaching level 1 shows a load really happened; Update
            // returns true once the load has been dealt with.
            LevelManager.SaveGameData = new SaveGameData { Level = 5 };
            LevelManager.LoadGame();
            Assert.True(LevelManager.Update(frame));
            Assert.Equal(1, LevelManager.SaveGameData.Level);

            // Writing here relies on the container folder that the first load left behind, since
            // WriteAllText does not create folders; the truncated XML must also fall back to level
            // 1.
            File.WriteAllText(game.SavePath("savegame.sav"), "<SaveGameData><Level>");
            LevelManager.SaveGameData = new SaveGameData { Level = 5 };
            LevelManager.LoadGame();
            Assert.True(LevelManager.Update(frame));
            Assert.Equal(1, LevelManager.SaveGameData.Level);
        }

        [Fact]
        public void AnUnreadableHighScoreFileGivesTheDefaultsWhichAreWrittenBack()
        {
            game.ClearStorage();
            // The folder is made by hand because ClearStorage removed it.
            Directory.CreateDirectory(Path.GetDirectoryName(game.SavePath("highscores.lst")));
            File.WriteAllText(game.SavePath("highscores.lst"), "not a table");

            LevelManager.LoadHighScores();
            game.Step(2);

            Assert.Equal("Dusty", LevelManager.HighScoreData.PlayerName[0]);
            Assert.Contains("<long>10000</long>", File.ReadAllText(game.SavePath("highscores.lst")));
        }

        [Fact]
        public void AFinalScoreTakesItsRankAndTheTableKeepsItsLength()
        {
            LevelManager.HighScoreData = JobTests.Scores(("Ann", 900), ("Bob", 400), ("Cy", 100));

            // 500 ranks second in a three-row table, so Cy's 100 falls off; a save with no
            // PlayerName is listed as "Player", and its level 6 is stored at the same rank.
            LevelManager.SaveGameData = new SaveGameData { Score = 500, Level = 6 };
            CattleCrashers.SaveHighScore();
            Assert.Equal(new[] { "Ann", "Player", "Bob" }, LevelManager.HighScoreData.PlayerName);
            Assert.Equal(new long[] { 900, 500, 400 }, LevelManager.HighScoreData.Score);
            Assert.Equal(6, LevelManager.HighScoreData.Level[1]);

            // 50 is below every kept score, so the table is unchanged.
            LevelManager.SaveGameData = new SaveGameData { Score = 50, PlayerName = "Dee" };
            CattleCrashers.SaveHighScore();
            Assert.Equal(new long[] { 900, 500, 400 }, LevelManager.HighScoreData.Score);

            // 1000 goes to the top and pushes Bob off, while the table stays at three rows.
            LevelManager.SaveGameData = new SaveGameData { Score = 1000, PlayerName = "Dee" };
            CattleCrashers.SaveHighScore();
            Assert.Equal(new[] { "Dee", "Ann", "Player" }, LevelManager.HighScoreData.PlayerName);
            game.Step();
        }

        [Fact]
        public void AfterTheLastLevelTheScoreEntersTheTableAndTheMainMenuReturns()
        {
            LevelManager.HighScoreData = JobTests.Scores(("Ann", 900), ("Bob", 400));
            CattleCrashers play = game.StartLevel(LevelManager.TotalLevels, 500);
            // Emptying both herds leaves the tally nothing to count, so one Enter after 80 frames
            // ends the game.
            GameFixture.Field<Herd>(play, "bullHerd").herd.Clear();
            GameFixture.Field<Herd>(play, "cowHerd").herd.Clear();

            Camera2D.Instance.translate(-LevelManager.DistanceToWin, 0, 0);
            game.Step(80);
            game.Press(Keys.Enter);
            game.Step(2);

            game.Top<MainMenuScreen>();
            // The final 500 is written to the high-score file under "Player", and the save data is
            // reset to level 1 with score 0 for the next game.
            Assert.Contains("<string>Player</string>", File.ReadAllText(game.SavePath("highscores.lst")));
            Assert.Equal(1, LevelManager.SaveGameData.Level);
            Assert.Equal(0, LevelManager.SaveGameData.Score);
        }

        [Fact]
        public void TheTallyIgnoresSelectUntilEveryAnimalIsCounted()
        {
            CattleCrashers play = game.StartLevel(1);
            Camera2D.Instance.translate(-LevelManager.DistanceToWin, 0, 0);
            GameFixture.Field<Herd>(play, "bullHerd").changeLocation(new Vector2(LevelManager.DistanceToWin, 0));
            // After 62 frames the tally has started but is still counting, so an Enter pressed now
            // must not close it.
            game.Step(62);

            game.Press(Keys.Enter);
            TallyScoreScreen tally = game.Top<TallyScoreScreen>();
            // The bulls field is still above zero after the Enter.
            Assert.True(GameFixture.Field<int>(tally, "bulls") > 0);
        }

        #endregion

        #region Play

        [Fact]
        public void TheCameraEdgesFollowItsTranslationAndOnScreenIncludesItsBorders()
        {
            Camera2D.Instance.reset();
            // Translating by -100 moves the view 100 units east; the east edge is 1280 further on,
            // at 1380.
            Camera2D.Instance.translate(-100, 0, 0);

            Assert.Equal(100, Camera2D.Instance.westScreenEdge());
            Assert.Equal(1380, Camera2D.Instance.eastScreenEdge());
            // Points exactly on the edges, such as (100, 0) and (1380, 720), count as on screen,
            // while 99.5 does not.
            Assert.True(Camera2D.Instance.onScreen(new Vector2(100, 0)));
            Assert.True(Camera2D.Instance.onScreen(new Vector2(1380, 720)));
            Assert.False(Camera2D.Instance.onScreen(new Vector2(99.5f, 0)));
            // A cow whose position is 31 units west of the edge is still on screen, but one at 33
            // units is not, so a sprite's extent counts.
            Assert.True(Camera2D.Instance.onScreen(NewCow(100 - 31, 400, Vector2.UnitX)));
            Assert.False(Camera2D.Instance.onScreen(NewCow(100 - 33, 400, Vector2.UnitX)));
            Assert.True(Camera2D.Instance.atWestScreenEdge(NewCow(100, 400, Vector2.UnitX)));
            Assert.False(Camera2D.Instance.atWestScreenEdge(NewCow(640, 400, Vector2.UnitX)));

            // Ten one-second updates must keep the scroll speed between -55 and maxScreenSpeed.
            for (int i = 0; i < 10; i++)
                Camera2D.Instance.update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1)));
            Assert.InRange(Camera2D.Instance.screenSpeed, -55f, Camera2D.maxScreenSpeed);
        }

        [Fact]
        public void ACowSteersAwayFromACloseCowAndAlignsWithIt()
        {
            AIParameters ai = Flocking();
            Cow cow = NewCow(300, 400, Vector2.UnitX);

            cow.ResetThink();
            // The neighbour is 20 units east, inside the separation distance, and heads along +Y,
            // so the cow should turn west (X below -0.3) and take on its heading (Y above 0.5).
            cow.ReactTo(NewCow(320, 400, Vector2.UnitY), ref ai);
            cow.Update(frame, ref ai);

            Assert.True(cow.Direction.X < -0.3f);
            Assert.True(cow.Direction.Y > 0.5f);
        }

        [Fact]
        public void ACowDrawsTowardACowBeyondTheSeparationDistance()
        {
            AIParameters ai = Flocking();
            Cow cow = NewCow(300, 400, Vector2.UnitX);

            cow.ResetThink();
            // A cow 100 units south, between separation and detection, pulls the heading toward
            // +Y.
            cow.ReactTo(NewCow(300, 500, Vector2.UnitX), ref ai);
            cow.Update(frame, ref ai);

            Assert.True(cow.Direction.Y > 0.1f);
        }

        [Fact]
        public void ACowFleesTheHorseAndSpeedsUp()
        {
            AIParameters ai = Flocking();
            Cow cow = NewCow(300, 400, Vector2.UnitY);
            Horse horse = new Horse(new[] { Texture("sprites\\horse1") });
            // The horse is 30 units east of the cow.
            horse.Location = new Vector2(330, 400);

            cow.ResetThink();
            cow.ReactTo(horse, ref ai);
            // Over 0.5 s the cow must flee and cover more than 12.5 units westward, so its flight
            // speed is above 25 units per second.
            cow.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5)), ref ai);

            Assert.True(cow.Fleeing);
            Assert.True(cow.Location.X < 300 - 25 * 0.5f);
        }

        [Fact]
        public void CowsThatLeaveTheViewAreLost()
        {
            CattleCrashers play = game.StartLevel(1);
            Herd cows = GameFixture.Field<Herd>(play, "cowHerd");
            int size = cows.GetSize();

            // Putting the first cow at x -500, far west of the view, loses it within 30 frames.
            cows.herd[0].Location = new Vector2(-500, 400);
            game.Step(30);

            Assert.Equal(size - 1, cows.GetSize());
        }

        [Theory]
        [InlineData(BaddyType.Turtle, 50)]
        [InlineData(BaddyType.Scorpion, 100)]
        [InlineData(BaddyType.Buffalo, 100)]
        [InlineData(BaddyType.Condor, 200)]
        [InlineData(BaddyType.Bat, 200)]
        public void AnExplodedStickInRangeKillsABaddyForItsPoints(BaddyType type, int points)
        {
            game.StartLevel(1);
            Animal baddy = GameFixture.Arrive(type);
            AIParameters ai = LevelManager.getDefaultAIParams();
            Texture2D stickTexture = Texture("sprites\\dynamite");

            // A stick 30 units from the baddy that has not exploded, and an exploded one 61 units
            // away, must both leave it alive.
            Dynamite flying = new Dynamite(stickTexture, stickTexture, 1280, 720, null, baddy.Location + new Vector2(30, 0));
            baddy.ReactTo(flying, ref ai);
            Dynamite far = new Dynamite(stickTexture, stickTexture, 1280, 720, null, baddy.Location + new Vector2(61, 0)) { Exploded = true };
            baddy.ReactTo(far, ref ai);
            Assert.True(baddy.Alive);

            // Once the near stick explodes, reacting to it twice still adds the baddy's points
            // only once, because the score starts at 0 from StartLevel.
            flying.Exploded = true;
            baddy.ReactTo(flying, ref ai);
            baddy.ReactTo(flying, ref ai);
            Assert.False(baddy.Alive);
            Assert.Equal(points, LevelManager.SaveGameData.Score);
        }

        [Fact]
        public void ACowLeavesABaleBeyondHalfItsDetectionDistance()
        {
            game.StartLevel(1);
            Animal bale = GameFixture.Arrive(BaddyType.Bail);
            AIParameters ai = LevelManager.getDefaultAIParams();
            // A cow 31 units west of the bale, under the default AI parameters, must not eat it,
            // so the score stays 0.
            Cow cow = NewCow(bale.Location.X - 31, bale.Location.Y, Vector2.UnitX);

            cow.ReactTo(bale, ref ai);

            Assert.True(bale.Alive);
            Assert.Equal(0, LevelManager.SaveGameData.Score);
        }

        [Fact]
        public void WeatherFallsOnlyWhileTheViewIsInsideItsMarker()
        {
            game.StartLevel(2);
            Assert.False(MercuryManager.Instance.IsEffectDisplayed(MyDataTypes.Effect.Rain));

            // On level 2, rain shows once the view's west edge is at 301, but not after it moves
            // on to 1201, since the marker has an end.
            Camera2D.Instance.translate(-301, 0, 0);
            game.Step();
            Assert.True(MercuryManager.Instance.IsEffectDisplayed(MyDataTypes.Effect.Rain));
            Assert.False(MercuryManager.Instance.IsEffectDisplayed(MyDataTypes.Effect.Snow));
            Assert.NotEmpty(MercuryManager.Instance.rainEffect.Particles);

            Camera2D.Instance.translate(-900, 0, 0);
            Assert.False(MercuryManager.Instance.IsEffectDisplayed(MyDataTypes.Effect.Rain));

            // On level 5, a view far along the level shows the snowstorm.
            game.StartLevel(5);
            Camera2D.Instance.translate(-100000, 0, 0);
            Assert.True(MercuryManager.Instance.IsEffectDisplayed(MyDataTypes.Effect.SnowStorm));
        }

        [Fact]
        public void BackgroundsTileTheViewAndMoveTheirLeftTileToTheEndOncePassed()
        {
            CattleCrashers play = game.StartLevel(1);
            BackgroundManager backgrounds = GameFixture.Field<BackgroundManager>(play, "backgroundManager");
            Func<BackgroundManager, int, float[]> tiles = (manager, i) => GameFixture.Field<IEnumerable>(GameFixture.Field<IList>(manager, "bgSeries")[i], "nodes").Cast<object>()
                .Select(node => GameFixture.Field<Vector2>(node, "position").X).ToArray();

            // Series 0 is a single image, while series 2 repeats in 640-wide tiles from 0 to 1920.
            Assert.Single(tiles(backgrounds, 0));
            Assert.Equal(new float[] { 0, 640, 1280, 1920 }, tiles(backgrounds, 2));

            Camera2D.Instance.reset();
            // With the west edge at 700, the first tile of series 2 (0 to 640) is passed and moves
            // to 2560, after the last tile; series 1 is expected to keep its tiles.
            Camera2D.Instance.translate(-700, 0, 0);
            backgrounds.Update(frame);
            Assert.Equal(new float[] { 640, 1280, 1920, 2560 }, tiles(backgrounds, 2));
            Assert.Equal(new float[] { 0, 640, 1280, 1920 }, tiles(backgrounds, 1));

            BackgroundManager single = new BackgroundManager();
            // A single background with Repeats false and speed 1 gets only one tile.
            single.LoadGraphicsContent(game.Game.Content, new Level { Backgrounds = new List<Background> { new Background { File = "backgrounds\\mesa", Speed = 1, Repeats = false } } });
            // This translation adds to the earlier one, putting the west edge at 1400; the one
            // tile is then expected at 1280.
            Camera2D.Instance.translate(-700, 0, 0);
            single.Update(frame);
            Assert.Equal(new float[] { 1280 }, tiles(single, 0));
        }

        [Fact]
        public void AFloatingScoreRisesAndIsGoneAfterItsDisplayTime()
        {
            ScoreManager scores = ScoreManager.getInstance();
            List<ScoreManager.ScoreData> shown = GameFixture.Field<List<ScoreManager.ScoreData>>(scores, "dataList");
            shown.Clear();

            // The score starts at y 300; after 400 ms it is at 260, so it rises 40 units in that
            // time, and a second 400 ms removes it.
            scores.addScore(50, 10, 300);
            scores.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(400)));
            Assert.Equal(260, Assert.Single(shown).location.Y);

            scores.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(400)));
            Assert.Empty(shown);
        }

        [Fact]
        public void ATumbleweedRollsInFromTheEastEdgeAndGoesOnceItHasLeftTheView()
        {
            Camera2D.Instance.reset();
            TumbleWeed weed = new TumbleWeed(Texture("sprites\\tumbleweed"), 1280, 720, game.Game.Content.Load<Curve>("Curves\\tumbleweed"));
            Assert.False(weed.Alive);

            weed.resetTumbleWeed();
            // A reset weed starts 48 units past the 1280-wide view's east edge.
            Assert.Equal(1280 + 48, weed.Location.X);
            List<float> heights = new List<float>();
            for (int i = 0; i < 120; i++)
            {
                weed.Update(frame);
                heights.Add(weed.Location.Y);
            }
            // After the first 60 frames its height still varies by more than 20 as it rolls, and
            // by frame 120 it has moved west of 1304.
            Assert.True(heights.Skip(60).Max() - heights.Skip(60).Min() > 20);
            Assert.True(weed.Location.X < 1280 + 24);
            Assert.True(weed.Alive);

            // Once it is placed at x -100, west of the view, one update marks it no longer alive.
            weed.Location = new Vector2(-100, weed.Location.Y);
            weed.Update(frame);
            Assert.False(weed.Alive);
        }

        #endregion
    }
}
