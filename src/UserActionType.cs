/// <summary>
/// User action kinds; None is zero and the default value.
/// </summary>
public enum UserActionType {
    None,
    CloseTrainingPopUp,
    CloseOppStealthTrainingPopUp,
    ClosePlayerStealthTrainingPopUp,
    CloseFreePlayTrainingPopUp
}
