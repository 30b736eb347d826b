using UnityEngine;

/// <summary>
/// The adventure progress keeper that the match scene instantiates in host and god mode.
/// </summary>
public class AdventureManager : MonoBehaviour {
}
