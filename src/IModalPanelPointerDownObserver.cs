/// <summary>
/// IO modal panel pointer down observer.
/// Used to receive a notification when there is a pointer down event on modal panel.
/// </summary>
public interface IModalPanelPointerDownObserver
{
    /// <summary>
    /// Called on a pointer down event anywhere on the modal panel.
    /// </summary>
    void HandleModalPanelPointerDown();
}
