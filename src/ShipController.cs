using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side of the battle: the seated player, the deck with its hand order and the energy that
/// grows on the match clock while the match runs.
/// </summary>
public class ShipController : MonoBehaviour {
    public const float MAX_ENERGY = 10f;
    public const float START_ENERGY = 5f;

    public int shipID;
    public float energyVal;
    // Energy gained per second of match time; the match clock stops while paused, so does this.
    public float energyPerSecond = 1f / 2.8f;
    // Card ids of the deck; the first CARDS_PER_HAND are the hand, the next ones are shown next.
    public List<int> cardSortOrder = new List<int>();
    public string lastSpeechBubble;
    public int speechBubbleCount;

    public int playerID { get; private set; }
    public PlayerData playerData { get; private set; }
    public PlayerController playerController { get; private set; }

    private List<ShipCard> cards = new List<ShipCard>();
    private bool isMatchStarted;
    private float lastMatchTime;

    /// <summary>
    /// Seats a player with its deck. The same player seated again (a reconnect) keeps the deck,
    /// hand order and energy of the match.
    /// </summary>
    public void Initialize(PlayerData playerData, DeckCardData[] deck, int playerID, PlayerController playerController) {
        bool isSamePlayer = this.playerData != null && this.playerData.uuid == playerData.uuid;
        this.playerData = playerData;
        this.playerID = playerID;
        this.playerController = playerController;

        if (isSamePlayer) {
            return;
        }

        cards.Clear();
        cardSortOrder.Clear();
        foreach (DeckCardData deckCard in deck) {
            ShipCard card = new ShipCard();
            card.id = deckCard.id;
            card.cardData = new CardData();
            card.cardData.unitType = deckCard.unitType;
            cards.Add(card);
            cardSortOrder.Add(deckCard.id);
        }
        LevelCards();
    }

    // The cards take the player's card levels.
    void LevelCards() {
        foreach (ShipCard card in cards) {
            card.unitLevel = playerData.GetUnitLevelForUnitType(card.cardData.unitType);
            card.cardData.unitLevel = card.unitLevel;
            card.unitData = DataLoader.LoadUnitData(card.cardData.unitType, card.unitLevel, 1f);
        }
    }

    public void StartMatch() {
        isMatchStarted = true;
        // An internal player is levelled after it is seated: the levels it has now are played.
        LevelCards();
        energyVal = START_ENERGY;
        lastMatchTime = MatchSceneController.instance.matchStateController.matchTime;
    }

    void Update() {
        if (!isMatchStarted) {
            return;
        }
        MatchStateController matchStateController = MatchSceneController.instance.matchStateController;
        float elapsed = matchStateController.matchTime - lastMatchTime;
        lastMatchTime = matchStateController.matchTime;
        if (matchStateController.IsMatchRunning()) {
            energyVal = Mathf.Min(MAX_ENERGY, energyVal + elapsed * energyPerSecond);
        }
    }

    public ShipCard FindCardOfID(int cardID) {
        return cards.Find(card => card.id == cardID);
    }

    public bool IsCardInPlayerHand(int cardID) {
        int index = cardSortOrder.IndexOf(cardID);
        return index >= 0 && index < GameConstants.CARDS_PER_HAND;
    }

    /// <summary>
    /// The player data stays, so a reconnecting player finds its ship by uuid.
    /// </summary>
    public void RemovePlayer(PlayerController playerController) {
        if (this.playerController == playerController) {
            this.playerController = null;
        }
    }

    public void ShowSpeechBubble(string msg) {
        lastSpeechBubble = msg;
        speechBubbleCount++;
        NorsavoLogger.Log("Ship " + shipID + " says: " + msg);
    }
}
