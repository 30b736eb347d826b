/// <summary>
/// IO scroll observer.
/// Implemented by any object that desires to receive notification of scrolling.
/// </summary>
public interface IScrollObserver
{
    /// <summary>
    /// Receives its source, so one observer can tell several observables apart.
    /// </summary>
    void HandleScroll (IScrollObservable scrollObservable);
}
