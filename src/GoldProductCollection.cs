/*
 * Asset that holds the gold products; Find returns the first one whose productId equals the id, or
 * null if none matches.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Gold Product Collection")]
public class GoldProductCollection : ScriptableObject
{
    public GoldProductData[] products;

    public GoldProductData Find(string id)
    {
        return this.products.FirstOrDefault(x => x.productId == id);
    }
}
