/*
 * An editor-created asset that holds arena pack products and finds one by scanning for the first
 * entry whose product id matches.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Arena Pack Product Collection")]
public class ArenaPackProductCollection : ScriptableObject
{
	public ArenaPackProductData[] products;

	public ArenaPackProductData Find(string id)
	{
		return products.FirstOrDefault(x => x.productId == id);
	}
}
