/// <summary>
/// IO scroll observable.
/// Implemented by any object that expects to notify interested observers of scrolling.
/// </summary>
public interface IScrollObservable
{
    /// <summary>
    /// Observers must be registered before NotifyObserversOfScroll is called to receive it.
    /// </summary>
    void RegisterScrollObserver (IScrollObserver scrollObserver);
    void NotifyObserversOfScroll ();
}
