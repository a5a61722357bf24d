namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    /// <summary>
    /// Response status codes
    /// </summary>
    public enum ResponseCode
    {
        /// <summary>
        /// Codes are not in numeric order. Success is 10000, and other 1xxxx codes sit near it, so
        /// test for equality with Success, not a range.
        /// </summary>
        Success = 10000,
        /// <summary>
        /// C# reads leading zeros as decimal, not octal: 00000 is 0, 00001 is 1 and 00100 is 100.
        /// Unknown is 0, the default of an unset ResponseCode.
        /// </summary>
        Unknown = 00000,
        MissingParameters = 00001,
        ItemWithSameNameExists = 00002,
        ItemWithSameShortcodeExists = 00003,
        /// <summary>
        /// Codes 100 to 103 cover clashes on patient number.
        /// </summary>
        PatientWithSameNumberExistsInTrust = 00100,
        PatientWithSameNumberExistsInSystem = 00101,
        PatientNumberCheckInCRMUnsuccessful = 00102,
        PatientWithSameNumberExistsInCRM = 00103,
        IncorrectCredentials = 10001,
        UserAccountLocked = 10002,
        UserAccountNotActivated = 10003,
        UserAccountPasswordChangeRequired = 10004,
        UserAccountLockingWarning = 10005,
        UserAccountTrustInactive = 10006,
        ProductExistsForPatient = 10010,
        AddressExistsForPatient = 10020,
        AddressCannotBeRemoved = 10021,
        PatientIsAlreadyInSubmissionMode = 10030,
        PatientHasPendingAmendment = 10031,
        UserIsAlreadyInSubmissionMode = 10040,
        UserHasPendingAmendment = 10041,
        OrderExistsForPatient = 10050,
        OrderDeliveryLineExistsForPatient = 10051,
        OrderDeliveryLineUpdateForPatient = 10052,
        MigrationTaskPendingForTrust = 20001,
        MigrationTaskCancellationUnSuccessful = 20002,
        RecordNotFound = 90001,
        CRUDERROR = 9002,
        PumpExistsInCRM = 30001,
        PumpNotExistsInCRM = 30002,
        PumpExistsCheckInCRMUnsuccessful = 30003,
        /// <summary>
        /// Codes 40001 to 40005: a save that procedures refuse because the record clashes with
        /// another one or with a concurrent change.
        /// </summary>
        Duplicate = 40001,
        DuplicateRecord = 40002,
        DuplicateMigrationTask = 40003,
        MigrationTaskCancelFailed = 40004,
        DataConflictOccuredPleaseTryAgain = 40005,
        /// <summary>
        /// Codes 41002 to 41008: the success codes that some procedures return in place of
        /// Success; each is tested only by its own callers. StatusTrue and ERROR_NONE are other
        /// spellings of Success: the data layer tests for them where the management layer tests
        /// the same result for Success.
        /// </summary>
        StatusTrue = Success,
        SuccessfullySubmitted = 41002,
        CrsRequestSucceeded = 41003,
        ExistingPatientFound = 41004,
        SuccessfullInsert = 41005,
        OK = 41006,
        ERROR_NONE = Success,
        InsertSuccessful = 41008,
        /// <summary>
        /// Codes 42001 to 42010: login and account outcomes returned by the user procedures.
        /// </summary>
        Invalid = 42001,
        DBError = 42002,
        ExceedLockedAttempts = 42003,
        Locked = 42004,
        Pending = 42005,
        LastLockAttempt = 42006,
        ContractNotActive = 42007,
        Same = 42008,
        PendingAccountStatus = 42009,
        PendingAmendment = 42010,
        /// <summary>
        /// Codes 43001 to 43014: set by the data access code itself, e.g. when a procedure
        /// returns no row; no procedure returns them.
        /// </summary>
        None = 43001,
        Default = 43002,
        Fail = 43003,
        Failed = 43004,
        Failure = 43005,
        GeneralError = 43006,
        InvalidParameter = 43007,
        InvalidId = 43008,
        NoRecord = 43009,
        NoResults = 43010,
        Nothing = 43011,
        Warning = 43012,
        PatientNotFound = 43013,
        SuccessSave = 43014,
        /// <summary>
        /// Codes 44001 to 44008: outcomes of calls to the CRM integration service.
        /// </summary>
        PatientExists = 44001,
        PatientNotexists = 44002,
        PatientExistserror = 44003,
        PumpSerialExists = 44004,
        PumpSerialDoesNotExist = 44005,
        ServiceUnAvailable = 44006,
        UnableToCheck = 44007,
        TestSuccessful = 44008
    }
}
