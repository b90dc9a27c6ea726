/*
 * Kinds of controller error, each carried by an IError along with a severity. No member has an
 * explicit value, so each takes its number from its position and new kinds must go at the end. The
 * group starting at ActiveLicenseNotFound names licensing errors, and some of its names resemble
 * earlier kinds, such as ExpiredLicense and ExpiredLicenseError.
 */
namespace Miberia.Common.Contracts.Controller
{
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
        UnexpectedSerialNumberOutput,
        // Licensing errors named after their error classes; appended so the values above keep
        // their numbers.
        ActiveLicenseNotFound,
        EarlyLicenseUsageError,
        ExecutionModeNotSupportedError,
        ExpiredLicenseError,
        FeatureNotSupportedError,
        FingerprintVerificationFailed,
        InconsistentDatesLicensingError,
        MaxDownloadsReachedError,
        MaxLicenseUnitsExceededError,
        RemoteCommunicationError,
        RequestCannotReachLicensingServer,
    }
}
