using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Linq;

public class ProductCatalog : MonoBehaviour
{
    /// <summary>
    /// Singleton, Access ProductCatalog from anywhere
    /// in the project via ProductCatalog.instance.
    /// There should only ever be 1 ProductCatalog instance
    /// per project.
    /// </summary>
    public static ProductCatalog instance;

    #region Editor
    //Editor controlled variables

    [ScriptableObjectSelector(typeof(GemProductCollection))]
    public GemProductCollection gemProducts;

    [ScriptableObjectSelector(typeof(ChestBoostProductCollection))]
    public ChestBoostProductCollection chestBoostProducts;

    [ScriptableObjectSelector(typeof(GoldProductCollection))]
    public GoldProductCollection goldProducts;

    [ScriptableObjectSelector(typeof(ArenaPackProductCollection))]
    public ArenaPackProductCollection arenaPackProducts;
    #endregion

    /// <summary>
    /// Arena levels start at 1, so level 1 maps to index 0. Level 0 or a level past the array
    /// length throws.
    /// </summary>
    public ArenaPackProductData GetArenaPackForLevel(int currentLevel)
    {
        return arenaPackProducts.products[currentLevel - 1]; //-1 cause the indexes start from 0 in the array
    }

    /// <summary>
    /// The first instance wins. A later one destroys its whole GameObject before logging.
    /// </summary>
    void Awake()
    {
        // First we check if there are any other instances conflicting
        if (instance != null)
        {
            // If that is the case, we destroy this instance
            DestroyImmediate(gameObject);
            NorsavoLogger.LogWarning("Only one instance of the catalog object should exist");
            return;
        }
        // Here we save our singleton instance
        instance = this;

        // Furthermore we make sure that we don't destroy between scenes (this is optional)
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// This is ran if you want to regenerate the products, otherwise 
    /// it will return the same products that's in the playerData
    /// </summary>
    /// <returns>The all products.</returns>
    public ProductCatalogData GetAllProducts(PlayerData playerData, bool shouldRegenerate)
    {
        // Cards and chests are built before SetCatalogGenerationTimeAndResetBoughtProducts runs,
        // so they are generated under the old generation state.
        ProductCatalogData catalogData = new ProductCatalogData
        {
            gemProducts = this.gemProducts.products,
            goldProducts = this.goldProducts.products,
            chestBoostProducts = this.chestBoostProducts.products,
            arenaPacks = this.arenaPackProducts.products,
            cardProducts = CardCatalogUtil.GetCardProductsForSale(playerData, shouldRegenerate),
            chestProducts = ChestCatalogUtil.GetPlayerChests(playerData, shouldRegenerate),
            isNewlyGenerated = shouldRegenerate,
        };

        if (shouldRegenerate)
        {
            playerData.SetCatalogGenerationTimeAndResetBoughtProducts();
        }

        catalogData.lastGenerationTime = playerData.lastCatalogGenerationTime;
        // The seconds left run from now to the next generation time after the last one. The value
        // is negative once that time has passed.
        catalogData.secondsRemainingTillExpiration = (int)((playerData.GetNextGenerationUTCDateTime(playerData.lastCatalogGenerationTime) - DateTime.UtcNow).TotalSeconds);

        return catalogData;
    }
}
