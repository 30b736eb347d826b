using UnityEngine;

/// <summary>
/// Plays a bot's seat on the server: each deploy its opponent asks for is answered with a deploy
/// of its own in the same lane, of the first card in its hand that it can afford.
/// </summary>
public class BotController : MonoBehaviour {
    public BotType botType;

    private PlayerController playerController;
    private PlayerData playerData;
    private PlayerController opponentController;

    public void Initialize(PlayerController playerController, PlayerData playerData) {
        this.playerController = playerController;
        this.playerData = playerData;
        botType = playerData.botType;
    }

    /// <summary>
    /// Follows whoever sits on the other ship, so a reconnecting opponent's new controller is
    /// answered too.
    /// </summary>
    void Update() {
        // The bot's player goes first and destroys the bot at the end of a frame.
        if (playerController == null) {
            return;
        }
        int oppShipID = 1 - playerController.shipController.shipID;
        PlayerController opponent = MatchSceneController.instance.shipControllers[oppShipID].playerController;
        if (opponent != opponentController) {
            if (opponentController != null) {
                opponentController.OnDeployCardRequestReceived -= OnOpponentDeployCard;
            }
            opponentController = opponent;
            if (opponentController != null) {
                opponentController.OnDeployCardRequestReceived += OnOpponentDeployCard;
            }
        }
    }

    void OnDestroy() {
        if (opponentController != null) {
            opponentController.OnDeployCardRequestReceived -= OnOpponentDeployCard;
        }
    }

    private void OnOpponentDeployCard(int cardID, int laneID) {
        ShipController ship = playerController.shipController;
        for (int i = 0; i < GameConstants.CARDS_PER_HAND && i < ship.cardSortOrder.Count; i++) {
            ShipCard card = ship.FindCardOfID(ship.cardSortOrder[i]);
            if (card.unitData.energyCost <= ship.energyVal) {
                NorsavoLogger.Log("Bot " + playerData.displayName + " answers card " + cardID + " in lane " + laneID + " with card " + card.id);
                playerController.SvrDeployCard(new DeployData {
                    shipID = ship.shipID,
                    playerID = playerController.id,
                    origMatchTime = MatchSceneController.instance.matchStateController.matchTime,
                    cardID = card.id,
                    laneID = laneID,
                    pos2D = Vector2.zero
                });
                return;
            }
        }
    }
}
