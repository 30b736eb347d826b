/*
 * Maps Google Play Games status names to their integer codes, mixing hex and decimal literals, so
 * comparing or grouping them means reading both bases. Success is zero, so
 * default(CommonStatusCodes) is Success.
 */
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        /// <summary>
        /// The only negative code; every other member is zero or above.
        /// </summary>
        ApiNotConnected = -1,
        /// <summary>
        /// The Auth codes are written in hex and span 0x7ed–0x7f9, that is 2029–2041.
        /// </summary>
        AuthApiInvalidCredentials = 0x7f7,
        AuthApiAccessForbidden = 0x7f8,
        AuthApiClientError = 0x7ed,
        AuthApiServerError = 0x7ee,
        AuthRequestRateLimit = 0x7f9,
        AuthTokenExpired = 0x7f4,
        Canceled = 14,
        Canceling = 0x13,
        Connecting = 4,
        DeveloperError = 10,
        Disconnecting = 5,
        /// <summary>
        /// The Drive codes run 0xbb8–0xbbf, which is 3000–3007 in decimal.
        /// </summary>
        DriveFileCannotBeFolder = 0xbba,
        DriveFileNotFound = 0xbb9,
        DriveParseError = 0xbb8,
        DriveRateLimitExceeded = 0xbbf,
        DriveResourceNotAvailableOffline = 0xbbd,
        DriveSharingDenied = 0xbbe,
        DriveTooManyResults = 0xbbb,
        DriveUpdatingConfirmationRequired = 0xbbc,
        InternalError = 8,
        InvalidAccount = 5002,
        /// <summary>
        /// The hex Invalid codes lie in 0x3e9–0x3fb, that is 1001–1019; the decimal ones are 5002
        /// and above.
        /// </summary>
        InvalidAccountId = 0x3ec,
        InvalidAction = 0x3ef,
        InvalidApplicationId = 0x3f1,
        InvalidAppType = 5013,
        InvalidGameId = 0x3f2,
        InvalidHasResults = 0x3e9,
        InvalidPageRequestToken = 5010,
        InvalidPageSize = 0x3eb,
        InvalidPlayerId = 0x3f3,
        InvalidRealTimeRoomId = 0x3fa,
        InvalidRequestDescription = 0x3fb,
        InvalidResultStatus = 0x3f4,
        InvalidResultToken = 0x3f0,
        InvalidTurnToken = 0x3f9,
        MatchError = 6000,
        MigrationUndefined = 7000,
        NetworkError = 7,
        /// <summary>
        /// OperationInProgress is 2000, the same value as SuccessOffline's 0x7d0, so the two
        /// compare equal and cannot both be case labels in one switch.
        /// </summary>
        OperationInProgress = 2000,
        OutOfDate = 11,
        PendingSuggestionsUndefined = 5100,
        /// <summary>
        /// QuestAlreadyCompleted is 4003, as is QuestNoLongerAvailable's 0xfa3, so these two also
        /// share one value.
        /// </summary>
        QuestAlreadyCompleted = 4003,
        QuestNoLongerAvailable = 0xfa3,
        QuestNotStarted = 4005,
        QuestUndefined = 0xfa1,
        QuestUpdating = 0xfa9,
        /// <summary>
        /// RealTime codes sit in 0x756–0x75e, which is 1878–1886.
        /// </summary>
        RealTimeConnection = 0x757,
        RealTimeInactive = 0x75a,
        RealTimeInvitationAlreadyExists = 0x756,
        RealTimeMessageFailed = 0x75d,
        RealTimeMessageSendFailed = 0x75e,
        RealTimeRoomNotJoined = 0x75b,
        RequestTooLarge = 12,
        RequestupdateOutOfDate = 0x7f6,
        ResolutionRequired = 6,
        Success = 0,
        SuccessCached = 1,
        SuccessOffline = 0x7d0,
        Timeout = 15,
        ParticipantNotConnected = 16,
        TooManyMatches = 10001,
        UiBusy = 0x29,
        ErrorLicenseCheckFailed = 0x526
    }
}
