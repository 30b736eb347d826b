using UnityEngine;

/// <summary>
/// The match scene's touch input; the scene only switches it off.
/// </summary>
public class InputManager : MonoBehaviour {
}
