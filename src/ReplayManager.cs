/*
 * Records a live match into a single MatchReplayData and replays a saved one. Recording runs from
 * StartRecording, which builds the record from two players; the Add*Message methods append to it,
 * and StopRecordingAndSave fills in scores, optionally saves, and clears it. The field
 * matchReplayData is the shared state: null means no recording is active. Playback starts in Start
 * when a career flag is set. It loads the first match file found, rebuilds PlayerData objects from
 * the recorded players, and hands them to the scene's MatchStateController.
 */
using UnityEngine;
using System;

public class ReplayManager : MonoBehaviour {

    //singleton
    public static ReplayManager instance;

    private MatchReplayData matchReplayData;

    void Awake()
    {
        // A second copy destroys its own game object and returns before assigning instance, so the
        // first copy stays the singleton.
        if (instance != null) {
            NorsavoLogger.LogError("Only one instance of MatchPlaybackManager should exist in the scene");
            DestroyImmediate (this.gameObject);
            return;
        }
            
        instance = this;

        // Null means idle: message additions are ignored and StopRecordingAndSave does nothing
        // until StartRecording runs.
        matchReplayData = null;
    }

    // Use this for initialization
    void Start ()
    {
        // Playback happens only when the career store holds isPlayback = 1; a missing store or key
        // (default 0) means normal play.
        if (DataCareer.instance != null && DataCareer.instance.GetInt ("isPlayback", 0) == 1) {
            PlaybackFromFile ();
        }
    }

    /// <summary>
    /// Recall the contents of a previously recorded match from a serialized file
    /// and begin playback of the contents.
    /// </summary>
    public void PlaybackFromFile() {

        // Only paths[0] is replayed even if several match files are found; an empty result just
        // logs and returns.
        string[] paths = ReplayDataManager.FindAllMatchFiles (Application.dataPath);

        if (paths.Length > 0) {

            NorsavoLogger.Log ("Playback from file: " + paths [0]);

            //using the first match that is located
            MatchReplayData data = ReplayDataManager.LoadData (paths [0]);

            StartPlayback (data);
        } else {
            NorsavoLogger.Log ("Can't Play back, no file found.");
        }

    }


    public void PlaybackFromDynamoDB() {
    }



    /// <summary>
    /// Starts a playback of the given data
    /// This will
    /// - fake a player's state
    /// - start the match state controller going
    /// - delegate control to that first
    /// </summary>
    /// <param name="data">Data.</param>
    private void StartPlayback(MatchReplayData data) {

        // Playback assumes exactly two recorded players and reads indexes 0 and 1 of
        // replayPlayerDatas.
        PlayerData[] playerDatas = new PlayerData [2];

        //create the player datas
        for (int i = 0; i < 2; i++) {

            ReplayPlayerData replayPlayerData = data.replayPlayerDatas [i];

            PlayerData playerData = new PlayerData ();
            playerData.uuid = replayPlayerData.uuid;
            playerData.displayName= replayPlayerData.displayName;
            //should not matter here
            playerData.playerLevel = replayPlayerData.playerLevel;

            //need to create an available decks object that contains the cards
            playerData.availableDecks = new AvailableDecksData ();
            // A one-deck collection marked as default makes the recorded cards the deck the match
            // uses.
            playerData.availableDecks.defaultDeck = 0;
            playerData.availableDecks.decks = new DeckData [1];
            playerData.availableDecks.decks[0].cardDatas = replayPlayerData.cardDatas;

            //need to create an available cards object that contains the unit levels
            playerData.availableCards = new CardDataCollection () {
                data = new CardData[replayPlayerData.cardDatas.Length]
            };
            // cardUnitLevels is parallel to cardDatas, so index j pairs a card with the level
            // saved for it during recording.
            for (int j = 0; j < replayPlayerData.cardDatas.Length; j++) {

                CardData cardData;
                cardData = new CardData ();
                cardData.unitType = replayPlayerData.cardDatas [j].unitType;
                cardData.unitLevel = replayPlayerData.cardUnitLevels [j];
                cardData.numAvailable = 0;

                playerData.availableCards.data [j] = cardData;
            }


            playerDatas [i] = playerData;
        }

        //get the match state controller
        MatchStateController matchStateController = GameObject.FindObjectOfType<MatchStateController> ();

        // Steps run in this order: switch to playback mode, start the controller, then initialize
        // it with the rebuilt players and recorded data.
        matchStateController.GoToPlaybackMode ();
        matchStateController.StartOperating ();
        matchStateController.InitializeMatchForPlayback (playerDatas, data);

    }



    public void StartRecording(PlayerData[] playerDatas) {

        // Recordings cannot overlap; StopRecordingAndSave must clear the previous one before
        // another can start.
        if (matchReplayData != null) {
            NorsavoLogger.LogError ("MatchPlaybackManager.StartRecording() already contains a previously recorded match");
            throw new System.InvalidOperationException ("The replay manager should not already contain a match");
        }

        string matchID;
        // The JSON ID is the local time in sortable "s" form plus both display names; otherwise it
        // is both uuids plus a fresh GUID.
        if (ReplayDataManager.SAVE_TO_JSON) {
            DateTime now = DateTime.Now;
            matchID = now.ToString ("s") + "-" + playerDatas [0].displayName + "-" + playerDatas [1].displayName;
        }
        else {
            matchID = playerDatas [0].uuid + "-" + playerDatas [1].uuid + "-" + Guid.NewGuid ().ToString ();
        }

        matchReplayData = new MatchReplayData ();

        // Application.version must parse as one float: "1.2" gives 1.2, but a value like "1.2.3"
        // makes float.Parse throw.
        matchReplayData.appVersionCode = float.Parse(Application.version);
        matchReplayData.matchID = matchID;
        matchReplayData.player0ID = playerDatas [0].uuid;
        matchReplayData.player1ID = playerDatas [1].uuid;

        //compute the time
        DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        // Whole seconds since the Unix epoch in UTC, with the fraction dropped by the cast.
        long time = (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;

        matchReplayData.matchStartTime = time;

        //for testing, save the card data and levels
        matchReplayData.replayPlayerDatas = new ReplayPlayerData[playerDatas.Length];
        for (int i = 0; i < playerDatas.Length; i++) {
            ReplayPlayerData replayPlayerData = new ReplayPlayerData ();
            PlayerData data = playerDatas [i];

            replayPlayerData.score = 0;
            replayPlayerData.uuid = data.uuid;
            replayPlayerData.displayName = data.displayName;
            // Only the default deck is recorded, with each card's level looked up by unit type;
            // playback reads these levels back by index.
            replayPlayerData.cardDatas = data.availableDecks.decks [data.availableDecks.defaultDeck].cardDatas;
            replayPlayerData.cardUnitLevels = new int[replayPlayerData.cardDatas.Length];
            for (int j = 0; j < replayPlayerData.cardDatas.Length; j++) {
                replayPlayerData.cardUnitLevels [j] = data.GetUnitLevelForUnitType (replayPlayerData.cardDatas [j].unitType);
            }
            matchReplayData.replayPlayerDatas [i] = replayPlayerData;
        }
    }


    public void StopRecordingAndSave(int[] scores, bool dontSave)
    {
        if (matchReplayData == null) {
            return;
        }

        // scores needs at least one entry per recorded player, matched by index.
        for (int i = 0; i < matchReplayData.replayPlayerDatas.Length; i++) {
            matchReplayData.replayPlayerDatas [i].score = scores [i];
        }

        // When dontSave is true, nothing is written, but the recording is still cleared below.
        if (!dontSave) {
            ReplayDataManager.SaveReplayData (matchReplayData);
        }


        //now remove everything from the match playback
        matchReplayData = null;
    }



    public void AddCardStateMessage(CardStateMsg msg)
    {
        // Messages that arrive while no recording is active are dropped.
        if (matchReplayData != null) {
            matchReplayData.replayMatchData.cardStateMsgs.Add (msg);
        }
    }

    public void AddUnitStateMessage(UnitStateMsg msg)
    {
        if (matchReplayData != null) {
            matchReplayData.replayMatchData.unitStateMsgs.Add (msg);
        }
    }

    public void AddMatchStateMessage(MatchStateMsg msg)
    {
        if (matchReplayData != null) {
            matchReplayData.replayMatchData.matchStateMsgs.Add (msg);
        }
    }
}
