using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pop-up at the end of a match: the outcome for ship 0's player, both players' names and
/// points, and a tip. results[i] belongs to playerData[i]. The continue button runs the callback.
/// </summary>
public class MatchEndPopUpController : MonoBehaviour {
    [SerializeField] TextMeshProUGUI titleLabel;
    [SerializeField] TextMeshProUGUI[] playerNameLabels;
    [SerializeField] TextMeshProUGUI[] pointsLabels;
    [SerializeField] TextMeshProUGUI tipLabel;
    [SerializeField] Button continueButton;

    Action onContinue;

    void Awake() {
        continueButton.onClick.AddListener(OnContinueClick);
    }

    public void Show(MatchResultData[] results, PlayerData[] playerData, string tip, Action onContinue) {
        this.onContinue = onContinue;

        titleLabel.text = TitleFor(results[0].winner);
        for (int i = 0; i < results.Length; i++) {
            playerNameLabels[i].text = playerData[i].displayName;
            pointsLabels[i].text = results[i].points.ToString();
        }
        tipLabel.text = tip;
        NorsavoLogger.Log("Match end pop-up: " + titleLabel.text + " " + pointsLabels[0].text + " - " + pointsLabels[1].text);
    }

    static string TitleFor(MatchWinner winner) {
        switch (winner) {
            case MatchWinner.Me:
                return "VICTORY";
            case MatchWinner.Opponent:
                return "DEFEAT";
            default:
                return "DRAW";
        }
    }

    void OnContinueClick() {
        onContinue();
    }
}
