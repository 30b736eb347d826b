/// <summary>
/// IO card info modal hide complete observer.
/// Used to receive notification when card info modal hiding is complete.
/// </summary>
public interface ICardInfoModalHideCompleteObserver
{
    /// <summary>
    /// Called once the card info modal has finished hiding.
    /// </summary>
    void HandleCardInfoModalHideComplete();
}
