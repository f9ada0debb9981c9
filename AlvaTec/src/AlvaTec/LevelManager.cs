/*
 * Static holder for game-wide settings and persistence. It supplies default AI tuning through
 * getDefaultAIParams, and saves or loads SaveGameData and HighScoreData as XML in a storage
 * container. Each Load or Save call only opens the storage device selector and sets a pending
 * flag; Update, polled every frame, finishes at most one completed request per call, runs the
 * matching file operation on the chosen device and clears that flag.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;
using System.IO;

using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace AlvaTec
{
    public class LevelManager
    {
        public static readonly int TotalLevels = 6;

        /// <summary>
        /// Every storage device selector is shown for this player.
        /// </summary>
        public static PlayerIndex playerIndex1 = PlayerIndex.One;

        public static int DistanceToWin { get; set; }
        public static bool isMultiplayer = false;
        #region Attributes for AI stuffs

        /// <summary>
        /// Tuning values copied into each AIParameters that getDefaultAIParams builds.
        /// </summary>
        private const float detectionDefault = 60f;
        private const float separationDefault = 60f;
        private const float moveInOldDirInfluenceDefault = 1f;
        private const float moveInFlockDirInfluenceDefault = 1f;
        private const float moveInRandomDirInfluenceDefault = .05f;
        private const float maxTurnRadiansDefault = 6f;
        private const float perMemberWeightDefault = 1f;
        private const float perDangerWeightDefault = 100f;

        #endregion

        /// <summary>
        /// Holds the last loaded or freshly created game data; DoSaveGame writes whatever this
        /// holds when its selector completes.
        /// </summary>
        public static SaveGameData SaveGameData { get; set; }
        public static HighScoreData HighScoreData { get; set; }

        /// <summary>
        /// Builds a fresh value on each call, so a herd that edits its parameters does not change
        /// another herd's.
        /// </summary>
        public static AIParameters getDefaultAIParams()
        {
            return new AIParameters
            {
                detectionDist = detectionDefault,
                separationDist = separationDefault,
                moveInOldDirInfluence = moveInOldDirInfluenceDefault,
                moveInFlockDirInfluence = moveInFlockDirInfluenceDefault,
                moveInRandomDirInfluence = moveInRandomDirInfluenceDefault,
                maxTurnRadians = maxTurnRadiansDefault,
                perMemberWeight = perMemberWeightDefault,
                perDangerWeight = perDangerWeightDefault
            };
        }

        public static readonly string HighScoresFilename = "highscores.lst";

        #region load and save Logic

        /// <summary>
        /// Pending flags: set when a selector opens and cleared in Update once it completes, so a
        /// second call of the same kind while one is pending does nothing.
        /// </summary>
        static bool GameSaveRequested = false;
        static bool GameLoadRequested = false;
        static bool HighScoreSaveRequested = false;
        static bool HighScoreLoadRequested = false;
        /// <summary>
        /// One handle per request kind, so requests started in the same frame each complete with
        /// their own selection.
        /// </summary>
        static IAsyncResult gameSaveResult, gameLoadResult, highScoreSaveResult, highScoreLoadResult;

        /// <summary>
        /// Start the process of deciding where to load the game from
        /// </summary>
        public static void LoadGame()
        {
            // No new selector is opened while the guide is showing or a load is already pending.
            if (!Guide.IsVisible && !GameLoadRequested)
            {
                GameLoadRequested = true;
                gameLoadResult = Guide.BeginShowStorageDeviceSelector(playerIndex1, null, null);
            }
        }

        /// <summary>
        /// Start the process of deciding where to save the game
        /// </summary>
        public static void SaveGame()
        {
            if (!Guide.IsVisible && !GameSaveRequested)
            {
                GameSaveRequested = true;
                gameSaveResult = Guide.BeginShowStorageDeviceSelector(playerIndex1, null, null);
            }
        }

        /// <summary>
        /// Start the process of deciding where to load the high scores from
        /// </summary>
        public static void LoadHighScores()
        {
            if (!Guide.IsVisible && !HighScoreLoadRequested)
            {
                HighScoreLoadRequested = true;
                highScoreLoadResult = Guide.BeginShowStorageDeviceSelector(playerIndex1, null, null);
                // SaveGameData is replaced with a fresh empty instance as soon as the high-score
                // request starts, before any device is chosen.
                SaveGameData = new SaveGameData();   
            }
        }

        /// <summary>
        /// Start the process of deciding where to save the high scores
        /// </summary>
        public static void SaveHighScores(HighScoreData data)
        {
            if (!Guide.IsVisible && !HighScoreSaveRequested)
            {
                HighScoreSaveRequested = true;
                highScoreSaveResult = Guide.BeginShowStorageDeviceSelector(playerIndex1, null, null);
            }
        }

        /// <summary>
        /// Function to check for save and load requests and serialization of games and high scores.
        /// </summary>
        /// <returns>True if the game should be considered loaded</returns>
        public static bool Update(GameTime gameTime)
        {
            // The flag is tested first so a handle is only read once its request has started.
            // Because this is an else-if chain, requests that complete together finish over
            // successive calls, in the order game save, game load, high-score save, high-score
            // load.
            if (GameSaveRequested && gameSaveResult.IsCompleted)
            {
                StorageDevice device = Guide.EndShowStorageDeviceSelector(gameSaveResult);
                // A cancelled selector or disconnected device skips the file work, but the flag is
                // still cleared so the request can be made again.
                if (device != null && device.IsConnected) 
                    DoSaveGame(device);
                GameSaveRequested = false;
            }
            else if (GameLoadRequested && gameLoadResult.IsCompleted)
            {
                StorageDevice device = Guide.EndShowStorageDeviceSelector(gameLoadResult);
                if (device != null && device.IsConnected)
                    SaveGameData = DoLoadGame(device);
                GameLoadRequested = false;
            }
            else if (HighScoreSaveRequested && highScoreSaveResult.IsCompleted)
            {
                StorageDevice device = Guide.EndShowStorageDeviceSelector(highScoreSaveResult);
                if (device != null && device.IsConnected)
                    SaveHighScores(device);
                HighScoreSaveRequested = false;
            }
            else if (HighScoreLoadRequested && highScoreLoadResult.IsCompleted)
            {
                StorageDevice device = Guide.EndShowStorageDeviceSelector(highScoreLoadResult);
                if (device != null && device.IsConnected)
                    HighScoreData = LoadHighScores(device);
                HighScoreLoadRequested = false;
            }
            // False only while a game load is still pending; the call that finishes the load
            // clears the flag first and so already returns true.
            if (GameLoadRequested) return false;
            else
                return true;
        }


        /// <summary>
        /// Never throws: a missing file or any failure while opening or reading yields a fresh
        /// SaveGameData.
        /// </summary>
        static SaveGameData DoLoadGame(StorageDevice device)
        {
            SaveGameData ReturnData = new SaveGameData();
            try
            {
                // Game saves and high scores share this one container and differ only by file
                // name.
                using (StorageContainer container = device.OpenContainer("CattleCrashinSaveGame"))
                {
                    // Add the filename onto the device path.
                    string filenamePath = Path.Combine(container.Path, "savegame.sav");
                    if (!File.Exists(filenamePath))
                    {
                        container.Dispose();
                        // A missing save file is not an error; the caller simply receives empty
                        // data.
                        return new SaveGameData();
                    }
                    // Open the file.
                    using FileStream stream = File.Open(filenamePath, FileMode.Open);
                    // Read the data from the file.
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    // Malformed XML makes Deserialize throw, which the catch below turns into
                    // fresh default data.
                    ReturnData = (SaveGameData)serializer.Deserialize(stream);
                    // Close the file.
                    stream.Close();
                }
            }
            catch (Exception)
            {
                return new SaveGameData();
            }
            return ReturnData;
        }

        /// <summary>
        /// Writes the current static SaveGameData; any exception is caught and ignored, so Update
        /// carries on exactly as after a successful save.
        /// </summary>
        static void DoSaveGame(StorageDevice device)
        {
            SaveGameData data = SaveGameData;
            try
            {
                // Open a storage container.
                using (StorageContainer container = device.OpenContainer("CattleCrashinSaveGame"))
                {
                    // Add the filename onto the device path.
                    string filenamePath = Path.Combine(container.Path, "savegame.sav");
                    // Open the file.
                    using FileStream stream = File.Open(filenamePath, FileMode.Create);
                    // Write the data to the file.
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    // FileMode.Create truncates any earlier save, so the file holds only this data
                    // afterward.
                    serializer.Serialize(stream, data);
                    // Close the file.
                    stream.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        static void SaveHighScores(StorageDevice device)
        {
            // Writes the static HighScoreData as it stands when the selector completes, to
            // HighScoresFilename in the shared container.
            HighScoreData data = HighScoreData;
            try
            {
                // Open a storage container.
                using (StorageContainer container = device.OpenContainer("CattleCrashinSaveGame"))
                {
                    // Add the filename onto the device path.
                    string filenamePath = Path.Combine(container.Path, HighScoresFilename);
                    // Open the file.
                    using FileStream stream = File.Open(filenamePath, FileMode.Create);
                    // Write the data to the file.
                    XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                    serializer.Serialize(stream, data);
                    // Close the file.
                    stream.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When no high-score file exists or anything fails, four default entries sorted by
        /// descending score are returned and also stored in HighScoreData.
        /// </summary>
        static HighScoreData LoadHighScores(StorageDevice device)
        {
            HighScoreData ReturnData;
            try
            {
                using (StorageContainer container = device.OpenContainer("CattleCrashinSaveGame"))
                {
                    // Add the filename onto the device path.
                    string filenamePath = Path.Combine(container.Path, HighScoresFilename);
                    if (!File.Exists(filenamePath))
                    {
                        HighScoreData defaultdata = new HighScoreData(4);
                        defaultdata.PlayerName[0] = "Dusty";
                        defaultdata.Level[0] = 5;
                        defaultdata.Score[0] = 10000;


                        defaultdata.PlayerName[1] = "Calamity";
                        defaultdata.Level[1] = 5;
                        defaultdata.Score[1] = 7000;

                        defaultdata.PlayerName[2] = "Tumbleweed";
                        defaultdata.Level[2] = 4;
                        defaultdata.Score[2] = 5000;

                        defaultdata.PlayerName[3] = "Buckaroo";
                        defaultdata.Level[3] = 2;
                        defaultdata.Score[3] = 3000;
                        // HighScoreData is set before SaveHighScores(defaultdata) because that
                        // call only opens a new save selector, and the later save writes the
                        // static property.
                        HighScoreData = defaultdata;
                        SaveHighScores(defaultdata);
                        return defaultdata;
                    }
                    // Open the file.
                    using FileStream stream = File.Open(filenamePath, FileMode.Open);
                    // Read the data from the file.
                    XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                    ReturnData = (HighScoreData)serializer.Deserialize(stream);
                    // Close the file.
                    stream.Close();
                }
            }
            catch (Exception)
            {
                HighScoreData defaultdata = new HighScoreData(4);
                defaultdata.PlayerName[0] = "Dusty";
                defaultdata.Level[0] = 5;
                defaultdata.Score[0] = 10000;


                defaultdata.PlayerName[1] = "Calamity";
                defaultdata.Level[1] = 5;
                defaultdata.Score[1] = 7000;

                defaultdata.PlayerName[2] = "Tumbleweed";
                defaultdata.Level[2] = 4;
                defaultdata.Score[2] = 5000;

                defaultdata.PlayerName[3] = "Buckaroo";
                defaultdata.Level[3] = 2;
                defaultdata.Score[3] = 3000;

                // The same defaults as the missing-file case, stored and scheduled for saving in
                // the same order.
                HighScoreData = defaultdata;
                SaveHighScores(defaultdata);
                return defaultdata;
            }
            return ReturnData;
        }

        #endregion
    }
}
