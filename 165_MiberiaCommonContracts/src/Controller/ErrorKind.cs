namespace Miberia.Common.Contracts.Controller
{
    /// <summary>
    /// Implicit ordinals from 0; append new kinds so stored or compared values do not shift.
    /// </summary>
    public enum ErrorKind
    {
        NoActiveLicense,
        ApplicationLicenseMismatch,
        FailedDownload,
        NoInternetConnection,
        FailedModelReading,
        FailedModelWriting,
        ExpiredLicense,
        LicenseIsNotValidYet,
        InconsistentDates,
        NotEnoughAccumulatedUnits,
        FeatureNotSupported,
        ExecutionModeNotSupported,
        InvalidFingerprint,
        UnexpectedError,
        MaxDownloadsReached,
        LicenseDoesNotExist,
        InvalidParameters,
        InvalidCodeDescriptor,
        UnexpectedSerialNumberOutput
    }
}
