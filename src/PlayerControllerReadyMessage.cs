using UnityEngine.Networking;

/// <summary>
/// Tells the server that a player's controller is ready on one side: on the server itself, on its
/// own client (Local) or on its opponent's client (Remote).
/// </summary>
public class PlayerControllerReadyMessage : MessageBase
{
    public enum MsgType { Server, Local, Remote }

    public int playerID;
    public MsgType msgType;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(playerID);
        writer.Write((byte)msgType);
    }

    public override void Deserialize(NetworkReader reader)
    {
        playerID = reader.ReadInt32();
        msgType = (MsgType)reader.ReadByte();
    }
}
