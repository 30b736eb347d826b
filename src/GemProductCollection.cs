/*
 * Asset that holds the gem products; Find returns the first one whose productId equals the id, or
 * null if none matches.
 */
using UnityEngine;
using System.Linq;

[CreateAssetMenu(menuName = "Gem Product Collection")]
public class GemProductCollection : ScriptableObject
{
    public GemProductData[] products;

    public GemProductData Find(string id)
    {
        return this.products.FirstOrDefault(x => x.productId == id);
    }
}
