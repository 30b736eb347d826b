/*
 * Two-way split between melee and ranged attacks, Melee being the zero default.
 */
using System;

public enum AttackRangeType
{
    Melee,
    Range
}
