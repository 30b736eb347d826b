/// <summary>
/// IO card loot modal hide complete observer.
/// Used to receive notification when card loot modal hiding is complete.
/// </summary>
public interface ICardLootModalHideCompleteObserver
{
    /// <summary>
    /// Called once the card loot modal has finished hiding.
    /// </summary>
    void HandleCardLootModalHideComplete();
}
