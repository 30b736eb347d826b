/*
 * Carries match-level events such as scoring, overtime, pausing and full state sync, and it sends
 * every field whatever the message type. Serialize and Deserialize handle the same fields in the
 * same order. A new field must go into both methods at the same position, or every later read
 * shifts. Enums travel as single bytes, and IDs and counts use packed unsigned encoding.
 */
using System;
using UnityEngine.Networking;
using UnityEngine;
using Unity;

[Serializable]
public class MatchStateMsg : MessageBase
{
	/// <summary>
	/// Sent as one byte, so the enum must stay under 256 members, and member order fixes the
	/// meaning of each received value.
	/// </summary>
	public enum MsgType : byte { Scored, RegulationEndMatch, OvertimeStart, OvertimeEnded, ShipBoarded, Finalized, AsyncPaused, AsyncContinue, FullStateSync, Pause, UnPause }

	public MsgType type;
	public float matchTime;
	/// <summary>
	/// Defaults to -1, which the uint cast packs as 4294967295; the int cast in Deserialize turns
	/// that back into -1.
	/// </summary>
	public int playerID = -1;

	public int points;
	public int batchID;
	public float[] clientOperatingTimes;
	public float[] clientProcessMsgDelays;

	public MatchStatus status;
	public int[] scores;
	public bool isPaused;
	public bool replaceUnits;

	public float regulationDuration;
	public float energyIncrementDelay;
	public float overTimeDuration;
	public float defenseLvlPct;
	public float matchEnergyPerSecond;

	public MatchResultData[] matchResults;

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write ((byte)type);
		writer.Write (matchTime);
		writer.WritePackedUInt32 ((uint)playerID);

		writer.WritePackedUInt32 ((uint)points);
		writer.WritePackedUInt32 ((uint)batchID);
		GeneratedNetworkCode._WriteArraySingle_None (writer, clientOperatingTimes);
		GeneratedNetworkCode._WriteArraySingle_None (writer, clientProcessMsgDelays);

		writer.Write ((byte)status);
		GeneratedNetworkCode._WriteArrayInt32_None (writer, scores);
		writer.Write (isPaused);
		writer.Write (replaceUnits);

		writer.Write (regulationDuration);
		writer.Write (energyIncrementDelay);
		writer.Write (overTimeDuration);
		writer.Write (defenseLvlPct);
		writer.Write (matchEnergyPerSecond);

		GeneratedNetworkCode._WriteArrayMatchResultData_None (writer, matchResults);
	}

	/// <summary>
	/// Reads fields in exactly the order Serialize wrote them. The byte casts for type and status
	/// accept any byte, including values the enums do not name.
	/// </summary>
	public override void Deserialize(NetworkReader reader)
	{
		type = (MsgType)reader.ReadByte ();
		matchTime = reader.ReadSingle ();
		playerID = (int)reader.ReadPackedUInt32 ();

		points = (int)reader.ReadPackedUInt32 ();
		batchID = (int)reader.ReadPackedUInt32 ();
		clientOperatingTimes = GeneratedNetworkCode._ReadArraySingle_None (reader);
		clientProcessMsgDelays = GeneratedNetworkCode._ReadArraySingle_None (reader);

		status = (MatchStatus)reader.ReadByte ();
		scores = GeneratedNetworkCode._ReadArrayInt32_None (reader);
		isPaused = reader.ReadBoolean ();
		replaceUnits = reader.ReadBoolean ();

		regulationDuration = reader.ReadSingle ();
		energyIncrementDelay = reader.ReadSingle ();
		overTimeDuration = reader.ReadSingle ();
		defenseLvlPct = reader.ReadSingle ();
		matchEnergyPerSecond = reader.ReadSingle ();

		matchResults = GeneratedNetworkCode._ReadArrayMatchResultData_None (reader);
	}
}
