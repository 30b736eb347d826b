/*
 * Converts game records (card loot, chests, match results, decks, quests, promotions, adventures,
 * daily bonuses, store products and test assignments) to and from flat byte streams on UNET's
 * NetworkWriter and NetworkReader. Each record type has a _Write method that emits its fields in a
 * fixed order and a _Read method that builds a new instance by consuming the same fields in the
 * same order. The stream has no field tags or names, so a change to one side must be copied to the
 * other or every later value is misread. Nested records are written inline by calling the nested
 * type's writer, so each reader's call sequence follows the writer's call tree exactly. Arrays all
 * use one layout: a 16-bit count followed by the elements, with null sent as count zero and read
 * back as an empty array.
 */
namespace Unity
{
	/// <summary>
	/// Holds only static methods and no fields, so the stream position is the only thing shared
	/// between calls. Callers must pass a writer or reader positioned at the start of the value.
	/// </summary>
	public class GeneratedNetworkCode
	{
		/// <summary>
		/// Writes three fields: unitType as a 4-byte int, num as a packed unsigned int, and isNew
		/// as one byte. For unitType 5, num 3 and isNew true, the output is the int 5, one packed
		/// byte holding 3, and a true byte.
		/// </summary>
		public static void _WriteCardLootData_None(global::UnityEngine.Networking.NetworkWriter writer, global::CardLootData value)
		{
			// The byte cast keeps only the low 8 bits, so only enum values 0 to 255 round-trip. A
			// value of 260 would be sent and read back as 4. The narrowed value still takes four
			// bytes, because it is widened back to int before writing.
			writer.Write((int)((byte)value.unitType));
			// The uint cast keeps the bit pattern. A num of -1 goes out as 4294967295, and the int
			// cast in _ReadCardLootData_None restores -1. Small non-negative values take fewer
			// bytes in the packed form.
			writer.WritePackedUInt32((uint)value.num);
			writer.Write(value.isNew);
		}
		/// <summary>
		/// Writes a 16-bit count and then each element through _WriteCardLootData_None, the layout
		/// that _ReadArrayCardLootData_None consumes.
		/// </summary>
		public static void _WriteArrayCardLootData_None(global::UnityEngine.Networking.NetworkWriter writer, global::CardLootData[] value)
		{
			// On the wire, null cannot be told apart from an empty array. Both produce a single
			// zero count, and the reader returns an empty array for it.
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			// This 16-bit count is what the reader uses as its loop bound.
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteCardLootData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// Writes three packed ints (gold, gems, quest points), then the card loot array with its
		/// own count prefix. _ReadChestLootData_None reads the four parts in this order.
		/// </summary>
		public static void _WriteChestLootData_None(global::UnityEngine.Networking.NetworkWriter writer, global::ChestLootData value)
		{
			writer.WritePackedUInt32((uint)value.numGold);
			writer.WritePackedUInt32((uint)value.numGems);
			writer.WritePackedUInt32((uint)value.questPoints);
			_WriteArrayCardLootData_None(writer, value.cardLoots);
		}
		/// <summary>
		/// Reads the fields in the order _WriteCardLootData_None wrote them. Swapping any two
		/// initializers would shift every value after them in the stream.
		/// </summary>
		public static global::CardLootData _ReadCardLootData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::CardLootData
			{
				// Narrowing the int to byte mirrors the writer, so the resulting enum value always
				// lies between 0 and 255.
				unitType = (global::UnitType)((byte)reader.ReadInt32()),
				num = (int)reader.ReadPackedUInt32(),
				isNew = reader.ReadBoolean()
			};
		}
		/// <summary>
		/// Reads the 16-bit count, then that many records through _ReadCardLootData_None.
		/// </summary>
		public static global::CardLootData[] _ReadArrayCardLootData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			// A zero count yields a new empty array, never null. Callers can iterate the result
			// without a null check even when the sender passed null.
			if (count == 0)
				return new global::CardLootData[0];
			var value = new global::CardLootData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadCardLootData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads three packed ints, then the nested card loot array, the reverse of
		/// _WriteChestLootData_None.
		/// </summary>
		public static global::ChestLootData _ReadChestLootData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::ChestLootData
			{
				numGold = (int)reader.ReadPackedUInt32(),
				numGems = (int)reader.ReadPackedUInt32(),
				questPoints = (int)reader.ReadPackedUInt32(),
				cardLoots = _ReadArrayCardLootData_None(reader)
			};
		}
		/// <summary>
		/// Writes a float array as a 16-bit count followed by one 4-byte float per element.
		/// _ReadArraySingle_None reads this layout back.
		/// </summary>
		public static void _WriteArraySingle_None(global::UnityEngine.Networking.NetworkWriter writer, float[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}
		/// <summary>
		/// Has the same body and output as _WriteArraySingle_None, so bytes from either writer are
		/// read by _ReadArraySingle_None.
		/// </summary>
		public static void _WriteArraySingle_None_455a1570(global::UnityEngine.Networking.NetworkWriter writer, float[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}
		/// <summary>
		/// Writes a count followed by one packed value per element. Negative entries go out as
		/// their unsigned bit pattern, and _ReadArrayInt32_None casts them back to int.
		/// </summary>
		public static void _WriteArrayInt32_None(global::UnityEngine.Networking.NetworkWriter writer, int[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.WritePackedUInt32((uint)value[i]);
			}
		}
		/// <summary>
		/// Writes chestType as a narrowed int, then four packed ints, then unlockDelay as a 4-byte
		/// float. _ReadChestData_None depends on exactly this order, and the same block is embedded
		/// inside match results, quest info and chest collections.
		/// </summary>
		public static void _WriteChestData_None(global::UnityEngine.Networking.NetworkWriter writer, global::ChestData value)
		{
			writer.Write((int)((byte)value.chestType));
			writer.WritePackedUInt32((uint)value.chestLevel);
			writer.WritePackedUInt32((uint)value.unlockTime);
			writer.WritePackedUInt32((uint)value.points);
			writer.WritePackedUInt32((uint)value.unlockStartTime);
			// This float is the only non-integer field of the record; the reader gets it with
			// ReadSingle.
			writer.Write(value.unlockDelay);
		}
		/// <summary>
		/// Writes the match result fields in sequence and embeds the won chest inline through
		/// _WriteChestData_None, with no length or presence marker. The reader must therefore call
		/// _ReadChestData_None at the same point.
		/// </summary>
		public static void _WriteMatchResultData_None(global::UnityEngine.Networking.NetworkWriter writer, global::MatchResultData value)
		{
			writer.Write(value.playerUUID);
			// winner is narrowed to byte like the other small enums here, while adventureBotType
			// further down is written as a full int.
			writer.Write((int)((byte)value.winner));
			writer.WritePackedUInt32((uint)value.points);
			writer.Write(value.hasBoarded);
			writer.WritePackedUInt32((uint)value.pointsUsed);
			// Possibly negative deltas still go through the uint cast. A rankDelta of -3 is sent
			// as 4294967293, and the int cast in the reader restores it to -3.
			writer.WritePackedUInt32((uint)value.rankDelta);
			writer.WritePackedUInt32((uint)value.goldWon);
			_WriteChestData_None(writer, value.chestWon);
			writer.WritePackedUInt32((uint)value.chestWonIdx);
			writer.WritePackedUInt32((uint)value.arenaLvlChange);
			writer.Write(value.isAdventureMatch);
			// Cast straight to int without byte narrowing, so any enum value fits. The reader
			// matches this with ReadInt32 and no byte cast.
			writer.Write((int)value.adventureBotType);
			writer.WritePackedUInt32((uint)value.adventureScoreDelta);
		}
		/// <summary>
		/// Writes a 16-bit count, then each result through _WriteMatchResultData_None, whose
		/// embedded chest makes each element variable in size.
		/// </summary>
		public static void _WriteArrayMatchResultData_None(global::UnityEngine.Networking.NetworkWriter writer, global::MatchResultData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteMatchResultData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// Reads the count, then one 4-byte float per element, the layout written by either float
		/// array writer.
		/// </summary>
		public static float[] _ReadArraySingle_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new float[0];
			var value = new float[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = reader.ReadSingle();
			}
			return value;
		}
		/// <summary>
		/// Reads each element as a packed uint and casts it to int, reversing the uint cast in
		/// _WriteArrayInt32_None.
		/// </summary>
		public static int[] _ReadArrayInt32_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new int[0];
			var value = new int[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = (int)reader.ReadPackedUInt32();
			}
			return value;
		}
		/// <summary>
		/// Reads chestType as an int narrowed to byte, then four packed ints, then a float, the
		/// reverse of _WriteChestData_None.
		/// </summary>
		public static global::ChestData _ReadChestData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::ChestData
			{
				chestType = (global::ChestType)((byte)reader.ReadInt32()),
				chestLevel = (int)reader.ReadPackedUInt32(),
				unlockTime = (int)reader.ReadPackedUInt32(),
				points = (int)reader.ReadPackedUInt32(),
				unlockStartTime = (int)reader.ReadPackedUInt32(),
				unlockDelay = reader.ReadSingle()
			};
		}
		/// <summary>
		/// Reads the fields in the writer's order. chestWon is consumed in the middle of the
		/// record, so every field after it depends on _ReadChestData_None consuming exactly what
		/// _WriteChestData_None wrote.
		/// </summary>
		public static global::MatchResultData _ReadMatchResultData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::MatchResultData
			{
				playerUUID = reader.ReadString(),
				winner = (global::MatchWinner)((byte)reader.ReadInt32()),
				points = (int)reader.ReadPackedUInt32(),
				hasBoarded = reader.ReadBoolean(),
				pointsUsed = (int)reader.ReadPackedUInt32(),
				rankDelta = (int)reader.ReadPackedUInt32(),
				goldWon = (int)reader.ReadPackedUInt32(),
				chestWon = _ReadChestData_None(reader),
				chestWonIdx = (int)reader.ReadPackedUInt32(),
				arenaLvlChange = (int)reader.ReadPackedUInt32(),
				isAdventureMatch = reader.ReadBoolean(),
				adventureBotType = (global::BotType)reader.ReadInt32(),
				adventureScoreDelta = (int)reader.ReadPackedUInt32()
			};
		}
		/// <summary>
		/// Reads the count, then that many match results. Because each one embeds a chest, elements
		/// are parsed one after another rather than skipped by a fixed size.
		/// </summary>
		public static global::MatchResultData[] _ReadArrayMatchResultData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::MatchResultData[0];
			var value = new global::MatchResultData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadMatchResultData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads ten fields: packed ship and player ids, two floats, packed card and lane ids, a
		/// Vector2, two more floats and a bool. The byte order matches _WriteDeployData_None, even
		/// though the reader is defined first.
		/// </summary>
		public static global::DeployData _ReadDeployData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::DeployData
			{
				shipID = (int)reader.ReadPackedUInt32(),
				playerID = (int)reader.ReadPackedUInt32(),
				origMatchTime = reader.ReadSingle(),
				deploymentDelay = reader.ReadSingle(),
				cardID = (int)reader.ReadPackedUInt32(),
				laneID = (int)reader.ReadPackedUInt32(),
				pos2D = reader.ReadVector2(),
				deployMatchTime = reader.ReadSingle(),
				deployDuration = reader.ReadSingle(),
				ignoreEnergyCost = reader.ReadBoolean()
			};
		}
		/// <summary>
		/// Writes the ten fields in exactly the order _ReadDeployData_None reads them back.
		/// </summary>
		public static void _WriteDeployData_None(global::UnityEngine.Networking.NetworkWriter writer, global::DeployData value)
		{
			writer.WritePackedUInt32((uint)value.shipID);
			writer.WritePackedUInt32((uint)value.playerID);
			writer.Write(value.origMatchTime);
			writer.Write(value.deploymentDelay);
			writer.WritePackedUInt32((uint)value.cardID);
			writer.WritePackedUInt32((uint)value.laneID);
			// The Vector2 goes out as its x and y floats, eight bytes in all.
			writer.Write(value.pos2D);
			writer.Write(value.deployMatchTime);
			writer.Write(value.deployDuration);
			writer.Write(value.ignoreEnergyCost);
		}
		/// <summary>
		/// Writes a count, then each chest through _WriteChestData_None. The chest collection
		/// writer uses this method for crownChests.
		/// </summary>
		public static void _WriteArrayChestData_None(global::UnityEngine.Networking.NetworkWriter writer, global::ChestData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteChestData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// Produces output identical to _WriteArrayChestData_None and is used for freeChests.
		/// _ReadChestDataCollection_None reads all three chest arrays with the single
		/// _ReadArrayChestData_None.
		/// </summary>
		public static void _WriteArrayChestData_None_66c2b202(global::UnityEngine.Networking.NetworkWriter writer, global::ChestData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteChestData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// A third chest array writer with identical output, used for victoryChests.
		/// </summary>
		public static void _WriteArrayChestData_None_c26b7627(global::UnityEngine.Networking.NetworkWriter writer, global::ChestData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteChestData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// Interleaves packed index fields with three count-prefixed chest arrays. The reader
		/// repeats this exact interleaving, so an index moved past an array on one side only would
		/// be parsed as part of that array.
		/// </summary>
		public static void _WriteChestDataCollection_None(global::UnityEngine.Networking.NetworkWriter writer, global::ChestDataCollection value)
		{
			writer.WritePackedUInt32((uint)value.trainingChestIdx);
			writer.WritePackedUInt32((uint)value.crownChestGemDropIdx);
			_WriteArrayChestData_None(writer, value.crownChests);
			writer.WritePackedUInt32((uint)value.freeChestGemDropIdx);
			_WriteArrayChestData_None_66c2b202(writer, value.freeChests);
			writer.WritePackedUInt32((uint)value.nextSMCChestIdx);
			writer.WritePackedUInt32((uint)value.nextEpicChestIdx);
			writer.WritePackedUInt32((uint)value.nextLegendaryChestIdx);
			writer.WritePackedUInt32((uint)value.victoryChestCycleIdx);
			_WriteArrayChestData_None_c26b7627(writer, value.victoryChests);
		}
		/// <summary>
		/// unitType leads here, written as a narrowed int, followed by packed level and count
		/// fields and the isNew byte.
		/// </summary>
		public static void _WriteCardData_None(global::UnityEngine.Networking.NetworkWriter writer, global::CardData value)
		{
			writer.Write((int)((byte)value.unitType));
			writer.WritePackedUInt32((uint)value.unitLevel);
			writer.WritePackedUInt32((uint)value.numAvailable);
			writer.Write(value.isNew);
		}
		/// <summary>
		/// Writes a count, then each card through _WriteCardData_None.
		/// </summary>
		public static void _WriteArrayCardData_None(global::UnityEngine.Networking.NetworkWriter writer, global::CardData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteCardData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// The collection carries only its data array, so its wire form is just that array's count
		/// and elements.
		/// </summary>
		public static void _WriteCardDataCollection_None(global::UnityEngine.Networking.NetworkWriter writer, global::CardDataCollection value)
		{
			_WriteArrayCardData_None(writer, value.data);
		}
		/// <summary>
		/// id comes before unitType here, unlike CardData where unitType leads.
		/// _ReadDeckCardData_None follows the same id-first order.
		/// </summary>
		public static void _WriteDeckCardData_None(global::UnityEngine.Networking.NetworkWriter writer, global::DeckCardData value)
		{
			writer.WritePackedUInt32((uint)value.id);
			writer.Write((int)((byte)value.unitType));
		}
		/// <summary>
		/// Writes a count, then each deck card's id and narrowed unit type.
		/// </summary>
		public static void _WriteArrayDeckCardData_None(global::UnityEngine.Networking.NetworkWriter writer, global::DeckCardData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteDeckCardData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// A deck is just its card array, so the deck adds no bytes of its own beyond that array's
		/// count.
		/// </summary>
		public static void _WriteDeckData_None(global::UnityEngine.Networking.NetworkWriter writer, global::DeckData value)
		{
			_WriteArrayDeckCardData_None(writer, value.cardDatas);
		}
		/// <summary>
		/// Produces two levels of counts: one for the decks, then one per deck for its cards. Two
		/// decks of 8 cards give count 2, count 8, eight cards, count 8, eight cards.
		/// </summary>
		public static void _WriteArrayDeckData_None(global::UnityEngine.Networking.NetworkWriter writer, global::DeckData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteDeckData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// defaultDeck is a packed int written before the deck list, and the reader takes it first.
		/// </summary>
		public static void _WriteAvailableDecksData_None(global::UnityEngine.Networking.NetworkWriter writer, global::AvailableDecksData value)
		{
			writer.WritePackedUInt32((uint)value.defaultDeck);
			_WriteArrayDeckData_None(writer, value.decks);
		}
		/// <summary>
		/// Writes a bool, then the tutorial step as a full 4-byte int without byte narrowing.
		/// </summary>
		public static void _WriteMetaGameTutorialInfo_None(global::UnityEngine.Networking.NetworkWriter writer, global::MetaGameTutorialInfo value)
		{
			writer.Write(value.qualifiedForTutorialInfo);
			writer.Write((int)value._initialTutorialStep);
		}
		/// <summary>
		/// A progress entry is one packed score.
		/// </summary>
		public static void _WriteAdventureProgress_None(global::UnityEngine.Networking.NetworkWriter writer, global::AdventureProgress value)
		{
			writer.WritePackedUInt32((uint)value.score);
		}
		/// <summary>
		/// Writes a count, then one packed score per entry.
		/// </summary>
		public static void _WriteArrayAdventureProgress_None(global::UnityEngine.Networking.NetworkWriter writer, global::AdventureProgress[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteAdventureProgress_None(writer, value[i]);
			}
		}
		/// <summary>
		/// Writes a count, then one byte per bool.
		/// </summary>
		public static void _WriteArrayBoolean_None(global::UnityEngine.Networking.NetworkWriter writer, bool[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}
		/// <summary>
		/// Same output as _WriteArrayBoolean_None, used for grantedReward. The reader decodes both
		/// reward arrays with _ReadArrayBoolean_None.
		/// </summary>
		public static void _WriteArrayBoolean_None_e84273d(global::UnityEngine.Networking.NetworkWriter writer, bool[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}
		/// <summary>
		/// Writes adventureType as a full int, the progress array, isNew, then the claimed and
		/// granted arrays in that order. The two bool arrays carry separate counts, so they can
		/// differ in length.
		/// </summary>
		public static void _WritePlayerAdventureData_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerAdventureData value)
		{
			writer.Write((int)value.adventureType);
			_WriteArrayAdventureProgress_None(writer, value.progressData);
			writer.Write(value.isNew);
			_WriteArrayBoolean_None(writer, value.claimedReward);
			_WriteArrayBoolean_None_e84273d(writer, value.grantedReward);
		}
		/// <summary>
		/// Writes a count, then each adventure through _WritePlayerAdventureData_None.
		/// </summary>
		public static void _WriteArrayPlayerAdventureData_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerAdventureData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WritePlayerAdventureData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// The adventure list comes before the packed won count, and the reader expects the same
		/// order.
		/// </summary>
		public static void _WritePlayerAdventureInfo_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerAdventureInfo value)
		{
			_WriteArrayPlayerAdventureData_None(writer, value.adventures);
			writer.WritePackedUInt32((uint)value.wonAdventurescount);
		}
		/// <summary>
		/// questType is a full int, while questUnitType and payoutType are narrowed to byte. name
		/// and description are strings placed between the packed fields, so their lengths shift the
		/// positions of everything after them.
		/// </summary>
		public static void _WritePlayerQuestData_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerQuestData value)
		{
			writer.Write((int)value.questType);
			writer.Write((int)((byte)value.questUnitType));
			writer.WritePackedUInt32((uint)value.targetActionCount);
			writer.WritePackedUInt32((uint)value.questGenerationTime);
			writer.Write(value.name);
			writer.Write(value.description);
			writer.WritePackedUInt32((uint)value.questPoints);
			writer.Write((int)((byte)value.payoutType));
			writer.WritePackedUInt32((uint)value.payoutAmount);
			writer.WritePackedUInt32((uint)value.completedActionsCount);
			writer.Write(value.isNew);
		}
		/// <summary>
		/// Writes a count, then each quest through _WritePlayerQuestData_None.
		/// </summary>
		public static void _WriteArrayPlayerQuestData_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerQuestData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WritePlayerQuestData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// expirationTime uses the plain Write overload and is read with ReadSingle, so it travels
		/// as a 4-byte float. previousQuest is a single inline record with no count, currentQuests
		/// is a counted array, and questChest is an inline ChestData.
		/// </summary>
		public static void _WritePlayerQuestInfo_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerQuestInfo value)
		{
			writer.Write(value.expirationTime);
			_WritePlayerQuestData_None(writer, value.previousQuest);
			_WriteArrayPlayerQuestData_None(writer, value.currentQuests);
			_WriteChestData_None(writer, value.questChest);
			writer.WritePackedUInt32((uint)value.questPoints);
			writer.WritePackedUInt32((uint)value.questChestCycle);
			writer.WritePackedUInt32((uint)value.indexInCycle);
			writer.WritePackedUInt32((uint)value.currentQuestSequenceNumber);
			writer.WritePackedUInt32((uint)value.claimedQuestCount);
		}
		/// <summary>
		/// Writes two strings, a packed expirationTime, the float offPercentage and the isNew byte.
		/// _ReadPromotionEntry_None reads them in this order.
		/// </summary>
		public static void _WritePromotionEntry_None(global::UnityEngine.Networking.NetworkWriter writer, global::PromotionEntry value)
		{
			writer.Write(value.promotionId);
			writer.Write(value.productId);
			writer.WritePackedUInt32((uint)value.expirationTime);
			writer.Write(value.offPercentage);
			writer.Write(value.isNew);
		}
		/// <summary>
		/// Writes a count, then each promotion through _WritePromotionEntry_None.
		/// </summary>
		public static void _WriteArrayPromotionEntry_None(global::UnityEngine.Networking.NetworkWriter writer, global::PromotionEntry[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WritePromotionEntry_None(writer, value[i]);
			}
		}
		/// <summary>
		/// The promotion info is only its promotions array.
		/// </summary>
		public static void _WritePlayerPromotionInfo_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerPromotionInfo value)
		{
			_WriteArrayPromotionEntry_None(writer, value.promotions);
		}
		/// <summary>
		/// Writes a count, then each string. The collection writer uses this method for testTypes.
		/// </summary>
		public static void _WriteArrayString_None(global::UnityEngine.Networking.NetworkWriter writer, string[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}
		/// <summary>
		/// Same output as _WriteArrayString_None, used for cohorts. _ReadPlayerABTestInfo_None
		/// reads both arrays with _ReadArrayString_None.
		/// </summary>
		public static void _WriteArrayString_None_e84273d(global::UnityEngine.Networking.NetworkWriter writer, string[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}
		/// <summary>
		/// Two independent string arrays, each with its own count, so testTypes and cohorts can
		/// differ in length.
		/// </summary>
		public static void _WritePlayerABTestInfo_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerABTestInfo value)
		{
			_WriteArrayString_None(writer, value.testTypes);
			_WriteArrayString_None_e84273d(writer, value.cohorts);
		}
		/// <summary>
		/// Each state is narrowed to byte and written as a 4-byte int, so an element costs four
		/// bytes even though its value fits in one.
		/// </summary>
		public static void _WriteArrayDailyBonusState_None(global::UnityEngine.Networking.NetworkWriter writer, global::DailyBonusState[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write((int)((byte)value[i]));
			}
		}
		/// <summary>
		/// Writes three packed times, then the state array; the reader takes the same four parts in
		/// order.
		/// </summary>
		public static void _WritePlayerDailyBonusInfo_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerDailyBonusInfo value)
		{
			writer.WritePackedUInt32((uint)value.lastBonusGrantTime);
			writer.WritePackedUInt32((uint)value.expirationTime);
			writer.WritePackedUInt32((uint)value.startTime);
			_WriteArrayDailyBonusState_None(writer, value.dailyBonusStates);
		}
		/// <summary>
		/// Writes the narrowed unit type, then a packed count.
		/// </summary>
		public static void _WriteStoreCardData_None(global::UnityEngine.Networking.NetworkWriter writer, global::StoreCardData value)
		{
			writer.Write((int)((byte)value.type));
			writer.WritePackedUInt32((uint)value.count);
		}
		/// <summary>
		/// Writes a count, then each store card through _WriteStoreCardData_None.
		/// </summary>
		public static void _WriteArrayStoreCardData_None(global::UnityEngine.Networking.NetworkWriter writer, global::StoreCardData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteStoreCardData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// Only the narrowed chestType is written, so each store chest takes four bytes.
		/// </summary>
		public static void _WriteStoreChestData_None(global::UnityEngine.Networking.NetworkWriter writer, global::StoreChestData value)
		{
			writer.Write((int)((byte)value.chestType));
		}
		/// <summary>
		/// Writes a count, then one chest type per element.
		/// </summary>
		public static void _WriteArrayStoreChestData_None(global::UnityEngine.Networking.NetworkWriter writer, global::StoreChestData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteStoreChestData_None(writer, value[i]);
			}
		}
		/// <summary>
		/// Each unit type is narrowed to byte and written as an int, the same encoding used for
		/// single unitType fields.
		/// </summary>
		public static void _WriteArrayUnitType_None(global::UnityEngine.Networking.NetworkWriter writer, global::UnitType[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write((int)((byte)value[i]));
			}
		}
		/// <summary>
		/// A third string array writer with identical output, used for boughtArenaPacks.
		/// _ReadPlayerProductsData_None reads that field with _ReadArrayString_None.
		/// </summary>
		public static void _WriteArrayString_None_1c65c4d0(global::UnityEngine.Networking.NetworkWriter writer, string[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}
		/// <summary>
		/// Writes five parts in order: the card array, the chest array, the hasBoughChest byte, the
		/// unit type array and the string array.
		/// </summary>
		public static void _WritePlayerProductsData_None(global::UnityEngine.Networking.NetworkWriter writer, global::PlayerProductsData value)
		{
			_WriteArrayStoreCardData_None(writer, value.cards);
			_WriteArrayStoreChestData_None(writer, value.chests);
			writer.Write(value.hasBoughChest);
			_WriteArrayUnitType_None(writer, value.boughtCards);
			_WriteArrayString_None_1c65c4d0(writer, value.boughtArenaPacks);
		}
		/// <summary>
		/// Reads the count, then that many chests. This one reader serves all three chest arrays of
		/// the collection, whichever writer produced them.
		/// </summary>
		public static global::ChestData[] _ReadArrayChestData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::ChestData[0];
			var value = new global::ChestData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadChestData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads the index fields and chest arrays in the same interleaved order as
		/// _WriteChestDataCollection_None.
		/// </summary>
		public static global::ChestDataCollection _ReadChestDataCollection_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::ChestDataCollection
			{
				trainingChestIdx = (int)reader.ReadPackedUInt32(),
				crownChestGemDropIdx = (int)reader.ReadPackedUInt32(),
				crownChests = _ReadArrayChestData_None(reader),
				freeChestGemDropIdx = (int)reader.ReadPackedUInt32(),
				freeChests = _ReadArrayChestData_None(reader),
				nextSMCChestIdx = (int)reader.ReadPackedUInt32(),
				nextEpicChestIdx = (int)reader.ReadPackedUInt32(),
				nextLegendaryChestIdx = (int)reader.ReadPackedUInt32(),
				victoryChestCycleIdx = (int)reader.ReadPackedUInt32(),
				victoryChests = _ReadArrayChestData_None(reader)
			};
		}
		/// <summary>
		/// Reads the narrowed unitType, two packed ints and the isNew byte.
		/// </summary>
		public static global::CardData _ReadCardData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::CardData
			{
				unitType = (global::UnitType)((byte)reader.ReadInt32()),
				unitLevel = (int)reader.ReadPackedUInt32(),
				numAvailable = (int)reader.ReadPackedUInt32(),
				isNew = reader.ReadBoolean()
			};
		}
		/// <summary>
		/// Reads the count, then that many cards through _ReadCardData_None.
		/// </summary>
		public static global::CardData[] _ReadArrayCardData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::CardData[0];
			var value = new global::CardData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadCardData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Wraps the single card array in a new collection.
		/// </summary>
		public static global::CardDataCollection _ReadCardDataCollection_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::CardDataCollection
			{
				data = _ReadArrayCardData_None(reader)
			};
		}
		/// <summary>
		/// Reads id first, then unitType, matching _WriteDeckCardData_None.
		/// </summary>
		public static global::DeckCardData _ReadDeckCardData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::DeckCardData
			{
				id = (int)reader.ReadPackedUInt32(),
				unitType = (global::UnitType)((byte)reader.ReadInt32())
			};
		}
		/// <summary>
		/// Reads the count, then that many deck cards.
		/// </summary>
		public static global::DeckCardData[] _ReadArrayDeckCardData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::DeckCardData[0];
			var value = new global::DeckCardData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadDeckCardData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// A deck is rebuilt from its card array alone.
		/// </summary>
		public static global::DeckData _ReadDeckData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::DeckData
			{
				cardDatas = _ReadArrayDeckCardData_None(reader)
			};
		}
		/// <summary>
		/// Reads the outer deck count, then each deck's own card count and cards.
		/// </summary>
		public static global::DeckData[] _ReadArrayDeckData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::DeckData[0];
			var value = new global::DeckData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadDeckData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads defaultDeck before the deck list, as the writer emits it.
		/// </summary>
		public static global::AvailableDecksData _ReadAvailableDecksData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::AvailableDecksData
			{
				defaultDeck = (int)reader.ReadPackedUInt32(),
				decks = _ReadArrayDeckData_None(reader)
			};
		}
		/// <summary>
		/// Reads the bool, then the step as a full int with no byte narrowing.
		/// </summary>
		public static global::MetaGameTutorialInfo _ReadMetaGameTutorialInfo_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::MetaGameTutorialInfo
			{
				qualifiedForTutorialInfo = reader.ReadBoolean(),
				_initialTutorialStep = (global::InitialTutorialStep)reader.ReadInt32()
			};
		}
		/// <summary>
		/// Reads one packed score into a new progress entry.
		/// </summary>
		public static global::AdventureProgress _ReadAdventureProgress_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::AdventureProgress
			{
				score = (int)reader.ReadPackedUInt32()
			};
		}
		/// <summary>
		/// Reads the count, then that many packed scores.
		/// </summary>
		public static global::AdventureProgress[] _ReadArrayAdventureProgress_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::AdventureProgress[0];
			var value = new global::AdventureProgress[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadAdventureProgress_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads the count, then one byte per bool. Used for both claimedReward and grantedReward.
		/// </summary>
		public static bool[] _ReadArrayBoolean_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new bool[0];
			var value = new bool[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = reader.ReadBoolean();
			}
			return value;
		}
		/// <summary>
		/// Reads the five parts in the writer's order: full-int adventureType, progress array,
		/// isNew, claimed array, granted array.
		/// </summary>
		public static global::PlayerAdventureData _ReadPlayerAdventureData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerAdventureData
			{
				adventureType = (global::AdventureType)reader.ReadInt32(),
				progressData = _ReadArrayAdventureProgress_None(reader),
				isNew = reader.ReadBoolean(),
				claimedReward = _ReadArrayBoolean_None(reader),
				grantedReward = _ReadArrayBoolean_None(reader)
			};
		}
		/// <summary>
		/// Reads the count, then that many adventures.
		/// </summary>
		public static global::PlayerAdventureData[] _ReadArrayPlayerAdventureData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::PlayerAdventureData[0];
			var value = new global::PlayerAdventureData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadPlayerAdventureData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads the adventure list first, then the packed won count.
		/// </summary>
		public static global::PlayerAdventureInfo _ReadPlayerAdventureInfo_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerAdventureInfo
			{
				adventures = _ReadArrayPlayerAdventureData_None(reader),
				wonAdventurescount = (int)reader.ReadPackedUInt32()
			};
		}
		/// <summary>
		/// Reads eleven fields in the order _WritePlayerQuestData_None wrote them, including the
		/// two strings in the middle.
		/// </summary>
		public static global::PlayerQuestData _ReadPlayerQuestData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerQuestData
			{
				questType = (global::QuestType)reader.ReadInt32(),
				questUnitType = (global::UnitType)((byte)reader.ReadInt32()),
				targetActionCount = (int)reader.ReadPackedUInt32(),
				questGenerationTime = (int)reader.ReadPackedUInt32(),
				name = reader.ReadString(),
				description = reader.ReadString(),
				questPoints = (int)reader.ReadPackedUInt32(),
				payoutType = (global::QuestPayoutType)((byte)reader.ReadInt32()),
				payoutAmount = (int)reader.ReadPackedUInt32(),
				completedActionsCount = (int)reader.ReadPackedUInt32(),
				isNew = reader.ReadBoolean()
			};
		}
		/// <summary>
		/// Reads the count, then that many quests.
		/// </summary>
		public static global::PlayerQuestData[] _ReadArrayPlayerQuestData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::PlayerQuestData[0];
			var value = new global::PlayerQuestData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadPlayerQuestData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads the float expirationTime, one inline quest, the quest array, an inline chest, then
		/// five packed ints.
		/// </summary>
		public static global::PlayerQuestInfo _ReadPlayerQuestInfo_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerQuestInfo
			{
				expirationTime = reader.ReadSingle(),
				previousQuest = _ReadPlayerQuestData_None(reader),
				currentQuests = _ReadArrayPlayerQuestData_None(reader),
				questChest = _ReadChestData_None(reader),
				questPoints = (int)reader.ReadPackedUInt32(),
				questChestCycle = (int)reader.ReadPackedUInt32(),
				indexInCycle = (int)reader.ReadPackedUInt32(),
				currentQuestSequenceNumber = (int)reader.ReadPackedUInt32(),
				claimedQuestCount = (int)reader.ReadPackedUInt32()
			};
		}
		/// <summary>
		/// Reads two strings, a packed int, a float and a bool, matching _WritePromotionEntry_None.
		/// </summary>
		public static global::PromotionEntry _ReadPromotionEntry_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PromotionEntry
			{
				promotionId = reader.ReadString(),
				productId = reader.ReadString(),
				expirationTime = (int)reader.ReadPackedUInt32(),
				offPercentage = reader.ReadSingle(),
				isNew = reader.ReadBoolean()
			};
		}
		/// <summary>
		/// Reads the count, then that many promotions.
		/// </summary>
		public static global::PromotionEntry[] _ReadArrayPromotionEntry_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::PromotionEntry[0];
			var value = new global::PromotionEntry[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadPromotionEntry_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Builds the info from the promotions array alone.
		/// </summary>
		public static global::PlayerPromotionInfo _ReadPlayerPromotionInfo_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerPromotionInfo
			{
				promotions = _ReadArrayPromotionEntry_None(reader)
			};
		}
		/// <summary>
		/// Reads the count, then that many strings. Shared by the A/B test and product readers for
		/// arrays written by any of the three string array writers.
		/// </summary>
		public static string[] _ReadArrayString_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new string[0];
			var value = new string[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = reader.ReadString();
			}
			return value;
		}
		/// <summary>
		/// Reads testTypes, then cohorts, each with its own count.
		/// </summary>
		public static global::PlayerABTestInfo _ReadPlayerABTestInfo_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerABTestInfo
			{
				testTypes = _ReadArrayString_None(reader),
				cohorts = _ReadArrayString_None(reader)
			};
		}
		/// <summary>
		/// Narrows each int to byte before the enum cast, mirroring
		/// _WriteArrayDailyBonusState_None.
		/// </summary>
		public static global::DailyBonusState[] _ReadArrayDailyBonusState_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::DailyBonusState[0];
			var value = new global::DailyBonusState[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = (global::DailyBonusState)((byte)reader.ReadInt32());
			}
			return value;
		}
		/// <summary>
		/// Reads three packed times, then the state array.
		/// </summary>
		public static global::PlayerDailyBonusInfo _ReadPlayerDailyBonusInfo_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerDailyBonusInfo
			{
				lastBonusGrantTime = (int)reader.ReadPackedUInt32(),
				expirationTime = (int)reader.ReadPackedUInt32(),
				startTime = (int)reader.ReadPackedUInt32(),
				dailyBonusStates = _ReadArrayDailyBonusState_None(reader)
			};
		}
		/// <summary>
		/// Reads the narrowed unit type, then the packed count.
		/// </summary>
		public static global::StoreCardData _ReadStoreCardData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::StoreCardData
			{
				type = (global::UnitType)((byte)reader.ReadInt32()),
				count = (int)reader.ReadPackedUInt32()
			};
		}
		/// <summary>
		/// Reads the count, then that many store cards.
		/// </summary>
		public static global::StoreCardData[] _ReadArrayStoreCardData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::StoreCardData[0];
			var value = new global::StoreCardData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadStoreCardData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Reads only the narrowed chestType.
		/// </summary>
		public static global::StoreChestData _ReadStoreChestData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::StoreChestData
			{
				chestType = (global::ChestType)((byte)reader.ReadInt32())
			};
		}
		/// <summary>
		/// Reads the count, then that many store chests.
		/// </summary>
		public static global::StoreChestData[] _ReadArrayStoreChestData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::StoreChestData[0];
			var value = new global::StoreChestData[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = _ReadStoreChestData_None(reader);
			}
			return value;
		}
		/// <summary>
		/// Narrows each int to byte before the enum cast, so every element lies between 0 and 255.
		/// </summary>
		public static global::UnitType[] _ReadArrayUnitType_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			var count = reader.ReadUInt16();
			if (count == 0)
				return new global::UnitType[0];
			var value = new global::UnitType[count];
			for (int i = 0; i < count; i++)
			{
				value[i] = (global::UnitType)((byte)reader.ReadInt32());
			}
			return value;
		}
		/// <summary>
		/// Reads the five parts in the order _WritePlayerProductsData_None emits them.
		/// </summary>
		public static global::PlayerProductsData _ReadPlayerProductsData_None(global::UnityEngine.Networking.NetworkReader reader)
		{
			return new global::PlayerProductsData
			{
				cards = _ReadArrayStoreCardData_None(reader),
				chests = _ReadArrayStoreChestData_None(reader),
				hasBoughChest = reader.ReadBoolean(),
				boughtCards = _ReadArrayUnitType_None(reader),
				boughtArenaPacks = _ReadArrayString_None(reader)
			};
		}
		/// <summary>
		/// Same layout as _WriteArrayCardLootData_None, so _ReadArrayCardLootData_None reads its
		/// output as well.
		/// </summary>
		public static void _WriteArrayCardLootData_None_59c0286e(global::UnityEngine.Networking.NetworkWriter writer, global::CardLootData[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			var count = (ushort)value.Length;
			writer.Write(count);
			for (ushort i = 0; i < value.Length; i++)
			{
				_WriteCardLootData_None(writer, value[i]);
			}
		}
	}
}
