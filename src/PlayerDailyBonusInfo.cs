/*
 * Serializable daily-bonus record: three int time fields and DailyBonusState entries.
 */
using System;

[Serializable]
public struct PlayerDailyBonusInfo
{
    public int lastBonusGrantTime;
    public int expirationTime;
    public int startTime;
    public DailyBonusState[] dailyBonusStates;
}
