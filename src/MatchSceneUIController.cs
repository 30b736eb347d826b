using TMPro;
using UnityEngine;

/// <summary>
/// The match scene's labels: each ship's player name and level, and a message line.
/// </summary>
public class MatchSceneUIController : MonoBehaviour {
    // One entry per ship, indexed by shipID.
    [SerializeField] TextMeshProUGUI[] playerNameLabels;
    [SerializeField] TextMeshProUGUI[] playerLevelLabels;
    [SerializeField] TextMeshProUGUI messageLabel;

    public void UpdatePlayerName(int shipID, string name, int level) {
        playerNameLabels[shipID].text = name;
        playerLevelLabels[shipID].text = "Lv " + level;
        NorsavoLogger.Log("UI ship " + shipID + ": " + name + " (level " + level + ")");
    }

    public void UpdateMessage(string message) {
        messageLabel.text = message;
        messageLabel.gameObject.SetActive(true);
        NorsavoLogger.Log("UI message: " + message);
    }
}
