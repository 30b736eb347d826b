/*
 * Requires a gameObject property, which any Unity Component already satisfies.
 */
using UnityEngine;

public interface ITouchHandler
{
    GameObject gameObject { get; }
}
