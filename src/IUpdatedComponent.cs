/// <summary>
/// IO updated component.
/// Implemented by any Monobehaviour script that expects to be updated
/// from updater component.
/// </summary>
public interface IUpdatedComponent
{
    /// <summary>
    /// Exposes the updater that calls HandleUpdate on this component.
    /// </summary>
    UpdaterComponent updater { get; }
    void HandleUpdate ();
}
