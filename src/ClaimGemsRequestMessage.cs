using UnityEngine.Networking;

/// <summary>
/// Asks the meta-game server for the gems of the player's validated purchases. It carries nothing:
/// the server knows the player from the connection.
/// </summary>
public class ClaimGemsRequestMessage : MessageBase
{
}
