/*
 * Unit categories with implicit values; Ground is zero and the default.
 */
using System;

public enum UnitCategory
{
    Ground,
    Underground,
    Air,
    Building,
    Boss,
    Spell,
    Door,
    Guard,
    Object,
    Projectile
}
