using System;
using UnityEngine.Networking;
using Unity;

/// <summary>
/// A change to a ship's cards: a deploy (energy spent, the new hand order), a cancelled deploy
/// (the energy the ship keeps), a card touched or released, or a user action. The server records
/// it for the replay and sends it to the clients, which find the ship by playerID.
/// </summary>
[Serializable]
public class CardStateMsg : MessageBase
{
	/// <summary>
	/// Sent as one byte; the member order is part of the wire format.
	/// </summary>
	public enum MsgType : byte { DeployCard, CancelCardDeploy, TouchCard, UserAction }

	public MsgType type;
	public int playerID;
	public int shipID;
	public int cardID;
	public float matchTime;
	public float energyVal;

	// DeployCard message additions
	public int[] cardSortOrder;
	public int discardedCardID;
	public int laneID;
	public float x;
	public float deployDuration;

	// TouchCard message additions
	public bool isBegin;

	// UserAction message additions
	public UserActionType userActionType;

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write ((byte)type);
		writer.Write (playerID);
		writer.Write (shipID);
		writer.Write (cardID);
		writer.Write (matchTime);
		writer.Write (energyVal);

		// The groups that follow depend on type; Deserialize tests the same types in the same order.
		if (type == MsgType.DeployCard) {
			// An empty hand order (a hand type that keeps its order) reads back as an empty array.
			GeneratedNetworkCode._WriteArrayInt32_None (writer, cardSortOrder);
			writer.Write (discardedCardID);
			writer.Write (laneID);
			writer.Write (x);
			writer.Write (deployDuration);
		}
		if (type == MsgType.TouchCard) {
			writer.Write (isBegin);
		}
		if (type == MsgType.UserAction) {
			writer.Write ((int)userActionType);
		}
	}

	public override void Deserialize(NetworkReader reader)
	{
		type = (MsgType)reader.ReadByte ();
		playerID = reader.ReadInt32 ();
		shipID = reader.ReadInt32 ();
		cardID = reader.ReadInt32 ();
		matchTime = reader.ReadSingle ();
		energyVal = reader.ReadSingle ();

		if (type == MsgType.DeployCard) {
			cardSortOrder = GeneratedNetworkCode._ReadArrayInt32_None (reader);
			discardedCardID = reader.ReadInt32 ();
			laneID = reader.ReadInt32 ();
			x = reader.ReadSingle ();
			deployDuration = reader.ReadSingle ();
		} else {
			cardSortOrder = new int[0];
		}
		if (type == MsgType.TouchCard) {
			isBegin = reader.ReadBoolean ();
		}
		if (type == MsgType.UserAction) {
			userActionType = (UserActionType)reader.ReadInt32 ();
		}
	}
}
