/// <summary>
/// IO chest loot modal hide complete observer.
/// Used to receive notification when chest loot modal hiding is complete.
/// </summary>
public interface IChestLootModalHideCompleteObserver
{
    /// <summary>
    /// Called once the chest loot modal has finished hiding.
    /// </summary>
    void HandleChestLootModalHideComplete();
}
