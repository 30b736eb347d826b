using UnityEngine;

/// <summary>
/// Scene holder of the prefabs that code loads, such as the bot's.
/// </summary>
public class AssetManagerController : MonoBehaviour {
    public static AssetManagerController assetManager;

    // Every bot type plays with this one prefab.
    public GameObject botPrefab;

    void Awake() {
        assetManager = this;
    }

    public GameObject GetBotPrefab(BotType botType) {
        return botPrefab;
    }
}
