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
        PumpExistsCheckInCRMUnsuccessful = 30003 
    }
}
