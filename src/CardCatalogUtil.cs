/*
 * Builds the shop's three card offers, either by generating new ones from the player's accessible
 * cards and saving them to the player data, or by rebuilding them from the saved catalog.
 * Generation picks a common card, then a common or rare card of a different unit, then a rare or
 * epic card of a different unit than the second. Each quantity is a random 5–25% share of the
 * card's next upgrade requirement, rounded up. Common and rare offers are priced in gold, and the
 * others in gems, using per-rarity unit prices.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A static utility class for card catalog generation/parsing.
/// </summary>
public static class CardCatalogUtil
{
	private static Dictionary<Rarity, float> DIAMOND_PRICE_PER_CARD = new Dictionary<Rarity, float>
	{
		{Rarity.Common, 2.5f},
		{Rarity.Rare, 15f},
		{Rarity.Epic, 150f},
		{Rarity.Legendary, 3000f},
	};
	private static Dictionary<Rarity, int> GOLD_PRICE_PER_CARD = new Dictionary<Rarity, int>
	{
		{Rarity.Common, 50},
		{Rarity.Rare, 300},
		{Rarity.Epic, 3000},
		{Rarity.Legendary, 60000}
	};

	private const float MIN_UPGRADE_PERSENTAGE = 0.05f;
	private const float MAX_UPGRADE_PERSENTAGE = 0.25f;

	private static int CalculateDiamondPriceForCard(Rarity cardRarity, int numCards)
	{
		// Fractional totals round up, so 3 common cards at 2.5 each cost 8.
		return Mathf.CeilToInt(DIAMOND_PRICE_PER_CARD[cardRarity] * numCards);
	}

	private static int CalculateGoldPriceForCard(Rarity cardRarity, int numCards)
	{
		// The total is exact integer arithmetic, so 4 rare cards cost 1200 gold.
		return GOLD_PRICE_PER_CARD[cardRarity] * numCards;
	}

	/// <summary>
	/// Used for generating or reading cards for sale.
	/// </summary>
	public static CardProductData[] GetCardProductsForSale(PlayerData playerData, bool shouldGenerate)
	{
		// The array always has three slots. When rebuilding, slots beyond the stored entries stay
		// null.
		CardProductData[] result = new CardProductData[3];

		if (shouldGenerate)
		{
			Dictionary<Rarity, CardData[]> accessibleCardsByRarity = playerData.GetAccessibleCardsByRarity();
			CardData[] commonCards = accessibleCardsByRarity[Rarity.Common];
			CardData[] rareCards = accessibleCardsByRarity[Rarity.Rare];
			CardData[] epicCards = accessibleCardsByRarity[Rarity.Epic];

			CardData[] selectedCards = new CardData[3];
			// This needs at least one accessible common card, because the integer range's upper
			// bound is exclusive.
			selectedCards[0] = commonCards[Random.Range(0, commonCards.Length)];

			CardData secondCard;
			// The draw repeats until the unit differs, so it never ends if every common and rare
			// candidate shares the first card's unit.
			do
			{
				secondCard = GetRandomElement(commonCards, rareCards);
			}
			while (secondCard.unitType == selectedCards[0].unitType);

			selectedCards[1] = secondCard;

			CardData thirdCard;
			do
			{
				thirdCard = GetRandomElement(rareCards, epicCards);
			}
			while (thirdCard.unitType == secondCard.unitType);

			selectedCards[2] = thirdCard;

			result = CalculateCardCounts(selectedCards);
			// The new offers are saved so that later calls with shouldGenerate false return the
			// same set.
			playerData.SetCardCatalogData(result);
		}
		else 
		{
			// This assumes at most three stored entries, since result has only three slots.
			StoreCardData[] cards = playerData.GetStoredCardCatalog();

			for (int i = 0; i < cards.Length; i++)
			{
				result[i] = CreateCard(cards[i].type, cards[i].count);
			}
		}

		return result;
	}

	private static CardData GetRandomElement(CardData[] array1, CardData[] array2)
	{
		// Both arrays are treated as one pool, so each card is equally likely. With 4 commons and
		// 2 rares, a roll of 5 returns array2[1].
		int random = UnityEngine.Random.Range(0, array1.Length + array2.Length);
		if (random < array1.Length)
		{
			return array1[random];
		}
		else 
		{
			return array2[random - array1.Length];
		}
	}

	private static CardProductData[] CalculateCardCounts(CardData[] cards)
	{
		CardProductData[] result = new CardProductData[3];

		for (int i = 0; i < 3; i++)
		{
			int cardsCount = CalculateCardsCountForPlayer(cards[i]);
			result[i] = CreateCard(cards[i].unitType, cardsCount);
		}

		return result;
	}

	private static CardProductData CreateCard(UnitType unit, int count)
	{
		CardProductData result = new CardProductData()
		{
			unitType = unit,
			cardCount = count,
		};

		// The id and display name are the unit's enum name plus "_" plus the count.
		result.displayName = result.productId = unit + "_" + count;
		result.category = ProductCategory.Card;

		// Rarity comes from the unit data loaded at level 1. Only the matching cost field is set,
		// and the other keeps its default.
		UnitData data = DataLoader.LoadUnitData(result.unitType, 1, 1f);
		Rarity rarity = data.rarity;

		if (rarity == Rarity.Common || rarity == Rarity.Rare)
			result.goldCost = CalculateGoldPriceForCard(rarity, count);
		else 
			result.gemCost = CalculateDiamondPriceForCard(rarity, count);

		return result;
	}

	private static int CalculateCardsCountForPlayer(CardData card)
	{
		// The float range includes both ends. If the next upgrade needs 40 cards and the roll is
		// 0.1, the offer is 4 cards. Rounding up gives at least 1 whenever the requirement is
		// positive.
		return (int)Mathf.Ceil(card.GetNextUpgradeCardCount() * Random.Range(MIN_UPGRADE_PERSENTAGE, MAX_UPGRADE_PERSENTAGE));
	}
}
