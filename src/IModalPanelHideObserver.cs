/// <summary>
/// IO modal panel hide observer.
/// Used to receive a notification when modal panel is hiding.
/// </summary>
public interface IModalPanelHideObserver
{
    /// <summary>
    /// Called when hiding begins, before the hide-complete notification.
    /// </summary>
    void HandleModalPanelHide();
}
