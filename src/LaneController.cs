using UnityEngine;

/// <summary>
/// One lane of the battlefield; its id is its index in MatchSceneController.laneControllers.
/// </summary>
public class LaneController : MonoBehaviour {
    public int laneID;

    public void Initialize(int laneID) {
        this.laneID = laneID;
    }
}
