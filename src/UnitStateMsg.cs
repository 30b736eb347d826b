/*
 * Describes one unit event, from health changes and attacks through deployment to a full state
 * snapshot, and its payload depends on its type. Every message starts with a shared header of
 * type, owner, unit, time, ship, position, lane, facing and health. Serialize then adds target IDs
 * for the four attack kinds, unit type, level and random numbers for DeployUnit and FullStateSync,
 * parent and duration for DeployUnit, and the status, visibility and timer block for
 * FullStateSync. Deserialize reads the type byte first and uses it to choose the same blocks in
 * the same order.
 */
using System;
using UnityEngine.Networking;
using UnityEngine;

[Serializable]
public partial class UnitStateMsg : MessageBase
{
	/// <summary>
	/// Sent as one byte, and both sides use it to choose which optional blocks follow, so
	/// reordering members changes how every received message is parsed.
	/// </summary>
	public enum MsgType : byte { UnitHealthChange, Attack, Location, BackStab,
		InitiateAttack, InitiateBackStab, MoveUnit, DeployUnit, SelfDestruct, FullStateSync }

	public MsgType type;
	public int playerID;
	public int unitID;
	public float matchTime;
	public int shipID;

	public float x;
	public int laneID;
	public bool isFacingBase;
	public float health;

	public int targetID;
	public int[] targetIDs;

	// DeployUnit message additions
	public UnitType unitType;
	public int unitLevel;
	public float unitLvlPct;
	public int [] randomInts;
	public int parentUnitID;
	public float deployDuration;

	public int batchID;
	public UnitStatus _status;
	public float lanePullStartMatchTime;
	public int lanePullToLaneID;
	public float lanePullDestXPos;
	public float lanePullOrigXPos;

	// full sync message additions
	public int randomIntsIdx;
	public int [] childUnitIDs;
	public bool hasDeploymentMarker;
	public float deploymentMarkerX;
	public bool _isVisible;
	public bool hasBeenFound;
	public bool isMeleeVisionEnabled;
	public bool isRangeVisionEnabled;
	public bool isTagged;
	public int consecutiveAttackCounter;
	public float deployTimer;
	public float freezeTimer;
	public float confusedTimer;
	public float stunnedTimer;
	public float blindTimer;
	public float cloakedTimer;
	public float obscuredTimer;
	public float trackedTimer;
	public float activationTimer;
	public float jumpLaneTimer;
	public float jumpLaneFirstAttackTimer;
	public float attackDelayTimer;
	public float lastAttackTimer;
	public float finishAttackTimer;
	public float spawnDelayTimer;
	public float stealthDelayTimer;
	public float lifeTimer;
	public float dieAfterFirstAttackTimer;
	public Vector2 startPosition;
	public int spawnOrder;

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write ((byte)type);
		writer.Write (playerID);
		writer.Write (unitID);
		writer.Write (matchTime);
		writer.Write (shipID);
		writer.Write (x);
		writer.Write (laneID);
		writer.Write (isFacingBase);
		writer.Write (health);

		// targetIDs must be non-null for these four types because its Length is written as a
		// 4-byte count before the elements; for example, two targets add a count of 2 and then 8
		// bytes.
		if (type == MsgType.Attack || type == MsgType.InitiateAttack || type == MsgType.BackStab || type == MsgType.InitiateBackStab) {
			writer.Write (targetID);
			writer.Write (targetIDs.Length);
			for (int i = 0; i < targetIDs.Length; i++) {
				writer.Write (targetIDs [i]);
			}
		}
		// FullStateSync shares this block with DeployUnit, so both types carry unit type, level
		// and random numbers; randomInts must be non-null here.
		if (type == MsgType.DeployUnit || type == MsgType.FullStateSync) {
			writer.Write ((byte)unitType);
			writer.Write (unitLevel);
			writer.Write (unitLvlPct);
			writer.Write (randomInts.Length);
			for (int i = 0; i < randomInts.Length; i++) {
				writer.Write (randomInts [i]);
			}
		}
		if (type == MsgType.DeployUnit) {
			writer.Write (parentUnitID);
			writer.Write (deployDuration);
		}
		// Field order here is the wire layout and must match the reads in Deserialize one for one;
		// _status is widened to a 4-byte int, while unitType goes as a single byte.
		if (type == MsgType.FullStateSync) {
			writer.Write (batchID);
			writer.Write ((int)_status);
			writer.Write (lanePullStartMatchTime);
			writer.Write (lanePullToLaneID);
			writer.Write (lanePullDestXPos);
			writer.Write (lanePullOrigXPos);
			writer.Write (randomIntsIdx);
			writer.Write (childUnitIDs.Length);
			for (int i = 0; i < childUnitIDs.Length; i++) {
				writer.Write (childUnitIDs [i]);
			}
			writer.Write (hasDeploymentMarker);
			writer.Write (deploymentMarkerX);
			writer.Write (_isVisible);
			writer.Write (hasBeenFound);
			writer.Write (isMeleeVisionEnabled);
			writer.Write (isRangeVisionEnabled);
			writer.Write (isTagged);
			writer.Write (consecutiveAttackCounter);
			writer.Write (deployTimer);
			writer.Write (freezeTimer);
			writer.Write (confusedTimer);
			writer.Write (stunnedTimer);
			writer.Write (blindTimer);
			writer.Write (cloakedTimer);
			writer.Write (obscuredTimer);
			writer.Write (trackedTimer);
			writer.Write (activationTimer);
			writer.Write (jumpLaneTimer);
			writer.Write (jumpLaneFirstAttackTimer);
			writer.Write (attackDelayTimer);
			writer.Write (lastAttackTimer);
			writer.Write (finishAttackTimer);
			writer.Write (spawnDelayTimer);
			writer.Write (stealthDelayTimer);
			writer.Write (lifeTimer);
			writer.Write (dieAfterFirstAttackTimer);
			writer.Write (startPosition);
			writer.Write (spawnOrder);
		}
	}

	public override void Deserialize(NetworkReader reader)
	{
		type = (MsgType)reader.ReadByte ();
		playerID = reader.ReadInt32 ();
		unitID = reader.ReadInt32 ();
		matchTime = reader.ReadSingle ();
		shipID = reader.ReadInt32 ();
		x = reader.ReadSingle ();
		laneID = reader.ReadInt32 ();
		isFacingBase = reader.ReadBoolean ();
		health = reader.ReadSingle ();

		if (type == MsgType.Attack || type == MsgType.InitiateAttack || type == MsgType.BackStab || type == MsgType.InitiateBackStab) {
			targetID = reader.ReadInt32 ();

			int targetIDLength = ReadArrayLength (reader, sizeof(int));
			targetIDs = new int[targetIDLength];
			for (int i = 0; i < targetIDLength; i++) {
				targetIDs [i] = reader.ReadInt32 ();
			}
		}
		else{
			// Types without targets get a fresh empty array, so targetIDs is never null once this
			// method returns.
			targetIDs = new int[0];
		}

		if (type == MsgType.DeployUnit || type == MsgType.FullStateSync) {
			unitType = (UnitType)reader.ReadByte ();
			unitLevel = reader.ReadInt32 ();
			unitLvlPct = reader.ReadSingle ();
			int randomIntsLength = ReadArrayLength (reader, sizeof(int));
			randomInts = new int[randomIntsLength];
			for (int i = 0; i < randomIntsLength; i++) {
				randomInts [i] = reader.ReadInt32 ();
			}
		} else {
			// Same reset for randomInts; childUnitIDs, parentUnitID, deployDuration and the
			// full-sync fields have no reset and keep whatever this instance held when their block
			// is absent.
			randomInts = new int[0];
		}
		if (type == MsgType.DeployUnit) {
			parentUnitID = reader.ReadInt32 ();
			deployDuration = reader.ReadSingle ();
		}
		if (type == MsgType.FullStateSync) {
			batchID = reader.ReadInt32 ();
			// Read as an int to match the 4-byte write in Serialize.
			_status = (UnitStatus)reader.ReadInt32 ();
			lanePullStartMatchTime = reader.ReadSingle ();
			lanePullToLaneID = reader.ReadInt32 ();
			lanePullDestXPos = reader.ReadSingle ();
			lanePullOrigXPos = reader.ReadSingle ();
			randomIntsIdx = reader.ReadInt32 ();
			int childeUnitIDsLength = ReadArrayLength (reader, sizeof(int));
			childUnitIDs = new int[childeUnitIDsLength];
			for (int i = 0; i < childeUnitIDsLength; i++) {
				childUnitIDs [i] = reader.ReadInt32 ();
			}
			hasDeploymentMarker = reader.ReadBoolean ();
			deploymentMarkerX = reader.ReadSingle ();
			_isVisible = reader.ReadBoolean ();
			hasBeenFound = reader.ReadBoolean ();
			isMeleeVisionEnabled = reader.ReadBoolean ();
			isRangeVisionEnabled = reader.ReadBoolean ();
			isTagged = reader.ReadBoolean ();
			consecutiveAttackCounter = reader.ReadInt32 ();
			deployTimer = reader.ReadSingle ();
			freezeTimer = reader.ReadSingle ();
			confusedTimer = reader.ReadSingle ();
			stunnedTimer = reader.ReadSingle ();
			blindTimer = reader.ReadSingle ();
			cloakedTimer = reader.ReadSingle ();
			obscuredTimer = reader.ReadSingle ();
			trackedTimer = reader.ReadSingle ();
			activationTimer = reader.ReadSingle ();
			jumpLaneTimer = reader.ReadSingle ();
			jumpLaneFirstAttackTimer = reader.ReadSingle ();
			attackDelayTimer = reader.ReadSingle ();
			lastAttackTimer = reader.ReadSingle ();
			finishAttackTimer = reader.ReadSingle ();
			spawnDelayTimer = reader.ReadSingle ();
			stealthDelayTimer = reader.ReadSingle ();
			lifeTimer = reader.ReadSingle ();
			dieAfterFirstAttackTimer = reader.ReadSingle ();
			startPosition = reader.ReadVector2 ();
			spawnOrder = reader.ReadInt32 ();
		} 
	}

	/// <summary>
	/// Reads a 4-byte element count and throws IndexOutOfRangeException when the count is negative
	/// or when count times elementSize is more than the bytes left. A bad count therefore cannot
	/// make the caller allocate a huge array. The multiply is done in long: a count of 600,000,000
	/// with 4-byte elements needs 2,400,000,000 bytes, beyond int's range, yet still compares
	/// correctly. Example: 3 ints need 12 bytes, so with 8 bytes remaining the call throws.
	/// </summary>
	private static int ReadArrayLength(NetworkReader reader, int elementSize)
	{
		int length = reader.ReadInt32 ();
		long remaining = (long)reader.Length - (long)reader.Position;
		if (length < 0 || (long)length * elementSize > remaining) {
			throw new IndexOutOfRangeException ("NetworkReader: array length out of range: " + length);
		}
		return length;
	}
}
