/*
 * A per-connection server record that ties a network connection to a PlayFab id, the player's data
 * and product catalog, and dirty tracking. A new record starts active, with an empty dirty state
 * and nothing loaded.
 */
using UnityEngine.Networking;

public class SessionState 
{
	public NetworkConnection connection;
	public string playFabId;
	public PlayerData playerData;
	public PlayerDirtyState playerDirtyState;
	public ProductCatalogData productCatalog;
	public bool isActive;

	public SessionState() 
	{
		this.connection = null;
		this.playFabId = null;
		this.playerData = null;
		this.productCatalog = null;
		this.playerDirtyState = new PlayerDirtyState();
		this.isActive = true;
	}
}
