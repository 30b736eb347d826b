/// <summary>
/// IO chest info modal hide complete observer.
/// Used to receive notification when chest info modal hiding is complete.
/// </summary>
public interface IChestInfoModalHideCompleteObserver
{
    /// <summary>
    /// Called once the chest info modal has finished hiding.
    /// </summary>
    void HandleChestInfoModalHideComplete();
}
