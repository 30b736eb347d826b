/*
 * Sends one opponent's ID as a plain 4-byte int, followed by that player's PlayerData, and reads
 * them back in the same order.
 */
using UnityEngine;
using UnityEngine.Networking;

public class OpponentPlayerDataMsg : MessageBase
{
	public int playerID;
	public PlayerData playerData;

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write (playerID);
		writer.Write (playerData);
	}

	public override void Deserialize(NetworkReader reader)
	{
		playerID = reader.ReadInt32 ();
		playerData = reader.ReadMessage <PlayerData>();
	}
}
