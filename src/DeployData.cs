using System;
using UnityEngine;

/// <summary>
/// A request to deploy a card in a lane. The server sets deployMatchTime and deployDuration when it
/// queues the request.
/// </summary>
[Serializable]
public struct DeployData
{
    public int shipID;
    public int playerID;
    public float origMatchTime;
    public float deploymentDelay;
    public int cardID;
    public int laneID;
    public Vector2 pos2D;
    public float deployMatchTime;
    public float deployDuration;
    public bool ignoreEnergyCost;
}
