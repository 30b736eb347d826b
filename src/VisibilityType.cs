public enum VisibilityType
{
    /// <summary>
    /// Visible is 0, the default visibility.
    /// </summary>
    Visible,
    Hidden, // Obscured- OBSCURED means you can still see it if you are a Clairvoyant Card, FOG does cover that and the unit is totally hidden.
    Cloaked // Invisible - Sees for Assassin, does cover clairvoyant unit as well
}
