/*
 * Serializable struct holding a single integer score for adventure progress.
 */
using System;

[Serializable]
public struct AdventureProgress
{
    public int score;
}
