/*
 * Vision range kinds; Melee is zero and the default value.
 */
using System;

public enum VisionRangeType
{
    Melee,
    Range
}
