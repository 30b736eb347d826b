using UnityEngine;

/// <summary>
/// The behaviour an IUpdatedComponent names as its updater.
/// </summary>
public class UpdaterComponent : MonoBehaviour
{
}
