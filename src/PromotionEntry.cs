/*
 * Serializable promotion record: ids, integer expiration time, off percentage and a new flag.
 */
using System;

[Serializable]
public struct PromotionEntry
{
    public string promotionId;
    public string productId;
    public int expirationTime;
    public float offPercentage;
    public bool isNew;
}
