/// <summary>
/// IO modal panel hide complete observer.
/// Used to receive notification when modal panel hiding is complete.
/// </summary>
public interface IModalPanelHideCompleteObserver
{
    /// <summary>
    /// Called after the hide completes, unlike HandleModalPanelHide.
    /// </summary>
    void HandleModalPanelHideComplete();
}
