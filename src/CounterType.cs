/*
 * Three counter modes with implicit values; None is the zero default.
 */
using System;

public enum CounterType
{
    None,
    Random,
    Direct
}
