using System;
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The versus pop-up shown when a match starts. It stays up for at least MIN_SHOW_TIME and until
/// the match state is synced, then calls the hide callback.
/// </summary>
public class VsPopUpController : MonoBehaviour {
    const float MIN_SHOW_TIME = 1.5f;

    [SerializeField] TextMeshProUGUI playerNameLabel;
    [SerializeField] TextMeshProUGUI playerInfoLabel;
    [SerializeField] TextMeshProUGUI oppNameLabel;
    [SerializeField] TextMeshProUGUI oppInfoLabel;

    bool isMatchStateSynced;

    public void Show(PlayerData player0Data, string oppDisplayName, int oppEloRank, int oppPlayerLevel, Action onHide) {
        playerNameLabel.text = player0Data.displayName;
        playerInfoLabel.text = "Lv " + player0Data.playerLevel + "  " + player0Data.eloRank;
        oppNameLabel.text = oppDisplayName;
        oppInfoLabel.text = "Lv " + oppPlayerLevel + "  " + oppEloRank;
        NorsavoLogger.Log("VS pop-up: " + player0Data.displayName + " vs " + oppDisplayName);

        StartCoroutine(HideWhenSynced(onHide));
    }

    public void SetMatchStateIsSynced() {
        isMatchStateSynced = true;
    }

    IEnumerator HideWhenSynced(Action onHide) {
        yield return new WaitForSeconds(MIN_SHOW_TIME);
        yield return new WaitUntil(() => isMatchStateSynced);

        NorsavoLogger.Log("VS pop-up hides");
        onHide();
    }
}
