using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlvaTec.GameObjects;
using CyraFen;
using MyDataTypes;

namespace AlvaTec
{
    /// <summary>
    /// The play screen. Once added, it loads the level named by the saved game; it runs the herds,
    /// the horse, the baddies, the dynamite and the scenery while it is the active screen, and hands
    /// over to the tally once the camera has travelled the level's DistanceToWin.
    /// </summary>
    class CattleCrashers : GameScreen
    {
        /// <summary>
        /// The font the floating scores are drawn with.
        /// </summary>
        public static SpriteFont Font { get; set; }

        private Level level;
        private Herd cowHerd;
        private Herd bullHerd;
        private Horse horse;
        private TumbleWeed tumbleWeed;
        private ObjectHandler objectHandler;
        private BackgroundManager backgroundManager;
        private InputState input;
        private AIParameters aiParams = LevelManager.getDefaultAIParams();

        private List<Dynamite> dynamite = new List<Dynamite>();
        private Texture2D dynamiteTex;
        private Texture2D explosionTex;
        private Curve dynamitePath;

        /// <summary>
        /// Uses the game's ContentManager, because BaddyManager keeps its templates across levels.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            // Quitting from the pause menu leaves the baddies and the camera as they were.
            BaddyManager.getInstance().clearLists();
            Camera2D.Instance.reset();

            level = content.Load<Level>("Levels\\Level" + LevelManager.SaveGameData.Level);
            LevelManager.DistanceToWin = level.DistanceToWin;

            backgroundManager = new BackgroundManager();
            backgroundManager.LoadGraphicsContent(content, level);

            MercuryManager.Instance.LoadContent(content);
            MercuryManager.Instance.LoadLevel(level);

            Curve baddyPath = content.Load<Curve>("Curves\\baddyPath");
            foreach (BaddyType type in Enum.GetValues(typeof(BaddyType)))
            {
                BaddyManager.getInstance().loadContent(type, baddyPath, content.Load<Texture2D>("sprites\\" + type));
            }
            foreach (MarkerBaddy baddy in level.MarkerBaddies)
            {
                BaddyManager.getInstance().addPending(baddy);
            }

            cowHerd = new Herd(content.Load<Texture2D>("sprites\\Cow"), LevelManager.getDefaultAIParams(), level.CowSetup.Count, level.CowSetup.Speed);
            bullHerd = new Herd(content.Load<Texture2D>("sprites\\Bull"), LevelManager.getDefaultAIParams(), level.BullSetup.Count, level.BullSetup.Speed);

            horse = new Horse(new Texture2D[] {
                content.Load<Texture2D>("sprites\\horse1"),
                content.Load<Texture2D>("sprites\\horse2"),
                content.Load<Texture2D>("sprites\\horse3") });

            tumbleWeed = new TumbleWeed(content.Load<Texture2D>("sprites\\tumbleweed"), Camera2D.screenWidth, Camera2D.screenHeight, content.Load<Curve>("Curves\\tumbleweed"));

            List<GameObject> props = new List<GameObject>();
            props.Add(new GameObject(content.Load<Texture2D>("sprites\\cactus"), Vector2.Zero, GameObject.ObjectTypes.RANDOM_OBJECT));
            props.Add(new GameObject(content.Load<Texture2D>("sprites\\rock"), Vector2.Zero, GameObject.ObjectTypes.RANDOM_OBJECT));
            objectHandler = new ObjectHandler(props, Camera2D.screenHeight, Camera2D.screenWidth);

            dynamiteTex = content.Load<Texture2D>("sprites\\dynamite");
            explosionTex = content.Load<Texture2D>("sprites\\explosion");
            dynamitePath = content.Load<Curve>("Curves\\dynamite");

            Font = content.Load<SpriteFont>("HUDFont");
            input = new InputState(LevelManager.playerIndex1);

            SoundManager.getInstance().playSong(level.BGMusic, true);
        }

        /// <summary>
        /// Added here rather than in LoadContent, so that both sit above the play screen.
        /// </summary>
        public override void Enter()
        {
            ScreenManager.AddScreen(new HUDScreen(ref bullHerd, ref cowHerd));
            ScreenManager.AddScreen(new FadingMessageScreen(level.Name, false));
        }

        public override void HandleInput(CyraFen.InputState input)
        {
            if (input.PauseGame)
            {
                ScreenManager.AddScreen(new PauseMenuScreen());
            }
        }

        /// <summary>
        /// Play runs only while this screen is active, so the pause menu and the tally freeze it.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!IsActive)
                return;

            Camera2D.Instance.update(gameTime);

            input.Update();
            horse.HandleInput(input);
            horse.Update(gameTime);

            if (input.TossDynamite)
            {
                dynamite.Add(new Dynamite(dynamiteTex, explosionTex, Camera2D.screenWidth, Camera2D.screenHeight, dynamitePath, horse.Location));
            }

            List<Entity> others = new List<Entity>(dynamite);
            others.Add(horse);
            Entity[] seen = others.ToArray();
            cowHerd.Update(gameTime, bullHerd, seen);
            bullHerd.Update(gameTime, cowHerd, seen);

            BaddyManager.getInstance().Update(gameTime);

            // A stick kills only in the frame in which it has exploded and is still alive, so the
            // baddies react after the sticks have moved.
            foreach (Dynamite stick in dynamite)
            {
                stick.Update(gameTime);
                foreach (Animal baddy in BaddyManager.getInstance().getLiveList())
                {
                    baddy.ReactTo(stick, ref aiParams);
                }
            }
            dynamite.RemoveAll(stick => !stick.Alive);

            tumbleWeed.Update(gameTime);
            objectHandler.Update(gameTime);
            backgroundManager.Update(gameTime);
            MercuryManager.Instance.Update(gameTime);
            ScoreManager.getInstance().Update(gameTime);
            SoundManager.getInstance().Update(gameTime);

            if (Camera2D.Instance.westScreenEdge() >= LevelManager.DistanceToWin)
            {
                ScreenManager.AddScreen(new TallyScoreScreen(bullHerd, cowHerd));
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            ScreenManager.GraphicsDevice.Clear(level.BGColor == BGColor.Black ? Color.Black : Color.SkyBlue);

            // BackgroundManager subtracts the camera itself.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Camera2D.Instance.TitleSafeMatrix);
            backgroundManager.Draw(spriteBatch);
            spriteBatch.End();

            // Animal and GameObject depths put lower sprites in front.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, Camera2D.Instance.Matrix * Camera2D.Instance.TitleSafeMatrix);
            cowHerd.Draw(spriteBatch, gameTime);
            bullHerd.Draw(spriteBatch, gameTime);
            horse.Draw(spriteBatch, gameTime);
            BaddyManager.getInstance().Draw(spriteBatch, gameTime);
            foreach (Dynamite stick in dynamite)
            {
                stick.Draw(spriteBatch, gameTime);
            }
            tumbleWeed.Draw(spriteBatch, gameTime);
            objectHandler.Draw(spriteBatch, gameTime);
            ScoreManager.getInstance().Draw(spriteBatch, gameTime);
            spriteBatch.End();

            MercuryManager.Instance.Draw(spriteBatch, gameTime);
        }

        /// <summary>
        /// Puts the saved game's score into the high-score table at its rank, moving lower scores
        /// down; the table keeps its length, so a score below all of them is left out.
        /// </summary>
        public static void SaveHighScore()
        {
            HighScoreData data = LevelManager.HighScoreData;
            SaveGameData save = LevelManager.SaveGameData;

            for (int rank = 0; rank < data.Count; rank++)
            {
                if (save.Score > data.Score[rank])
                {
                    for (int i = data.Count - 1; i > rank; i--)
                    {
                        data.PlayerName[i] = data.PlayerName[i - 1];
                        data.Score[i] = data.Score[i - 1];
                        data.Level[i] = data.Level[i - 1];
                    }
                    data.PlayerName[rank] = string.IsNullOrEmpty(save.PlayerName) ? "Player" : save.PlayerName;
                    data.Score[rank] = save.Score;
                    data.Level[rank] = save.Level;

                    LevelManager.SaveHighScores(data);
                    return;
                }
            }
        }
    }
}
