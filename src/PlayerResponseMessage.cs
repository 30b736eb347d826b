/*
 * A network message that returns player state plus optional results, such as chest loot, a card
 * upgrade, a new level, a product id and rewards, to the receiver. The full constructor first
 * rewrites every chest's unlockDelay as the time remaining from now, and it changes the passed
 * PlayerData in place. Serialize writes each optional field as a presence flag followed by its
 * value, and Deserialize must read the fields back in exactly that order. The reward fields are
 * not set by either constructor.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class PlayerResponseMessage : MessageBase 
{
	public PlayerData playerData;
	public ChestLootData chestLootData;
	public CardUpgradeData cardUpgradeData;
	public int newPlayerLevel;
	public int chestIdx;
	public string productId;
	public QuestReward questReward;
	public AdventureReward adventureReward;
	public DailyBonusRewardMessage dailyBonusReward;

	public PlayerResponseMessage() 
	{
		this.playerData = null;
		this.chestLootData = null;
		this.cardUpgradeData = null;
		this.newPlayerLevel = 0;
		this.chestIdx = 0;
		this.productId = null;
	}

	public PlayerResponseMessage(PlayerData _playerData, ChestLootData _chestLootData, CardUpgradeData _cardUpgradeData, int _newPlayerLevel, int _chestIdx) 
	{
		if(_playerData != null)
		{
			// All delays are measured against this one current UTC reading, in the same units as
			// the stored times.
			int time = TimeUtil.GetCurrentUTCTime();

			for(int i = 0; i < _playerData.chests.freeChests.Length;i++)
			{
				// An unlockTime of 1000 read at time 940 gives a delay of 60. A time in the past
				// clamps the delay to 0.
				if (_playerData.chests.freeChests[i].unlockTime > time) 
				{
					_playerData.chests.freeChests[i].unlockDelay = _playerData.chests.freeChests[i].unlockTime - time;
				} 
				else 
				{
					_playerData.chests.freeChests[i].unlockDelay = 0f;
				}
			}

			for(int j = 0; j < _playerData.chests.crownChests.Length;j++)
			{
				if (_playerData.chests.crownChests[j].unlockTime > time) 
				{
					_playerData.chests.crownChests[j].unlockDelay = _playerData.chests.crownChests[j].unlockTime - time;
				} 
				else 
				{
					_playerData.chests.crownChests[j].unlockDelay = 0f;
				}
			}

			// Victory chests store only a start time, so their end time is the start time plus a
			// delay that depends on chest type and player.
			for (int j = 0; j < _playerData.chests.victoryChests.Length; j++) 
			{
				if(_playerData.chests.victoryChests[j].chestType != ChestType.None && _playerData.chests.victoryChests[j].unlockStartTime > 0)
				{
					int openingDelay = ChestCalculatorUtil.GetChestOpeningDelay(_playerData.chests.victoryChests[j].chestType, _playerData);

					if (_playerData.chests.victoryChests[j].unlockStartTime + openingDelay > time) 
					{
						_playerData.chests.victoryChests[j].unlockDelay = (_playerData.chests.victoryChests[j].unlockStartTime + openingDelay) - time;
					} 
					else 
					{
						_playerData.chests.victoryChests[j].unlockDelay = 0f;
					}
				}
				else 
				{
					// A value of -1 marks an empty slot or a chest whose unlock has not started,
					// as opposed to 0 for ready.
					_playerData.chests.victoryChests[j].unlockDelay = -1f;
				}
			}

		}

		this.playerData = _playerData;
		this.chestLootData = _chestLootData;
		this.cardUpgradeData = _cardUpgradeData;
		this.newPlayerLevel = _newPlayerLevel;
		this.chestIdx = _chestIdx;
		// productId is always null here. Callers assign it afterward if needed.
		this.productId = null;
	}

	public override void Serialize( NetworkWriter writer ) 
	{
		writer.Write( this.playerData != null );

		if(this.playerData != null )
			writer.Write( this.playerData );

		writer.Write( this.chestLootData != null);

		if(this.chestLootData != null)
			writer.Write( this.chestLootData );

		writer.Write( this.cardUpgradeData != null);

		if (this.cardUpgradeData != null)
			writer.Write(this.cardUpgradeData);
		
		// The level and chest index are written unconditionally, with no flag, so readers take
		// them as plain Int32 values.
		writer.Write( this.newPlayerLevel );

		writer.Write( this.chestIdx );

		writer.Write( this.productId != null );

		if( this.productId != null )
			writer.Write( this.productId );

		writer.Write(this.questReward != null);
		
		if (this.questReward != null)
			writer.Write(this.questReward);

		writer.Write(this.adventureReward != null);
		
		if (this.adventureReward != null)
			writer.Write(this.adventureReward);

		writer.Write(this.dailyBonusReward != null);
		
		if (this.dailyBonusReward != null)
			writer.Write(this.dailyBonusReward);	
	}
	
	public override void Deserialize( NetworkReader reader ) 
	{
		// Each flag read here pairs with the flag written in the same position by Serialize.
		bool playerDataExists = reader.ReadBoolean();

		if( playerDataExists == false )
		{
			this.playerData = null;

		}
		else 
		{
			this.playerData = reader.ReadMessage<PlayerData>();

		}

		bool chestLootDataExists = reader.ReadBoolean();

		if( chestLootDataExists == false)
		{
			this.chestLootData = null;

		}
		else 
		{
			this.chestLootData = reader.ReadMessage<ChestLootData>();

		}

		bool cardUpgradeDataExists = reader.ReadBoolean();

		if (cardUpgradeDataExists == false) 
		{
			this.cardUpgradeData = null;
		}
		else 
		{
			this.cardUpgradeData = reader.ReadMessage<CardUpgradeData> ();
		}

		this.newPlayerLevel = reader.ReadInt32();

		this.chestIdx = reader.ReadInt32();

		bool isProductIdExists = reader.ReadBoolean();

		// When a flag is false, productId and the reward fields keep their existing values, unlike
		// the first three fields, which are set to null.
		if(isProductIdExists == true)
		{
			this.productId = reader.ReadString();
		}

		bool isQuestRewardExists = reader.ReadBoolean();
		
		if (isQuestRewardExists == true) 
		{
			this.questReward = reader.ReadMessage<QuestReward>();
		}

		bool isAdventureRewardExists = reader.ReadBoolean();

		if (isAdventureRewardExists == true) 
		{
			this.adventureReward = reader.ReadMessage<AdventureReward>();
		}

		bool isDailyBonusRewardExists = reader.ReadBoolean();

		if (isDailyBonusRewardExists == true) 
		{
			this.dailyBonusReward = reader.ReadMessage<DailyBonusRewardMessage>();
		}	
	}
}
