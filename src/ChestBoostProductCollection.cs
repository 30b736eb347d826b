/*
 * Asset that holds the chest boost products; Find returns the first one whose productId equals the
 * id, or null if none matches.
 */
using UnityEngine;
using System.Linq;

[CreateAssetMenu(menuName = "ChestBoost Product Collection")]
public class ChestBoostProductCollection : ScriptableObject
{
    public ChestBoostProductData[] products;

    public ChestBoostProductData Find(string id)
    {
        return this.products.FirstOrDefault(x => x.productId == id);
    }
}
