using TMPro;
using UnityEngine;

/// <summary>
/// Shows a player's emote over their ship for a few seconds; a new emote replaces the shown one.
/// </summary>
public class EmoteController : MonoBehaviour {
    const float SHOW_TIME = 2f;

    // One label over each ship, indexed by shipID.
    [SerializeField] TextMeshProUGUI[] emoteLabels;

    float[] hideTimes = new float[2];

    public void ShowEmote(EmoteType emote, int shipID) {
        emoteLabels[shipID].text = emote.ToString();
        emoteLabels[shipID].gameObject.SetActive(true);
        hideTimes[shipID] = Time.time + SHOW_TIME;
    }

    void Update() {
        for (int i = 0; i < emoteLabels.Length; i++) {
            if (emoteLabels[i].gameObject.activeSelf && Time.time >= hideTimes[i]) {
                emoteLabels[i].gameObject.SetActive(false);
            }
        }
    }
}
