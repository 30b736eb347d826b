using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene holder of the prefabs that code loads by kind, such as the bot for a bot type.
/// </summary>
public class AssetManagerController : MonoBehaviour {
    public static AssetManagerController assetManager;

    // A bot type without its own prefab here plays with the default one.
    public List<GameObject> botPrefabs = new List<GameObject>();
    public GameObject defaultBotPrefab;

    void Awake() {
        assetManager = this;
    }

    public GameObject GetBotPrefab(BotType botType) {
        foreach (GameObject botPrefab in botPrefabs) {
            if (botPrefab.GetComponent<BotController>().botType == botType) {
                return botPrefab;
            }
        }
        return defaultBotPrefab;
    }
}
