/*
 * Builds the licensing errors in one place. Plain kinds get a LicensingError whose message is
 * looked up from the kind. The typed errors are handed to their subclasses, which build their own
 * messages, and the two date errors that take no current date stamp the present UTC time
 * themselves.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;

namespace Miberia.Product.Licensing.LicenseModel.ErrorHandling;

/// <summary>
/// Builds the licensing errors with their user messages.
/// </summary>
public static class LicensingErrorFactory
{
    /// <summary>
    /// The message comes from MessageFor, so changing a kind's text there changes it for every
    /// caller.
    /// </summary>
    public static IError CreateLicensingError(ErrorKind kind) => new LicensingError(kind, MessageFor(kind));

    /// <summary>
    /// With a null exception the message ends right after the colon, because of the
    /// null-conditional access.
    /// </summary>
    public static IError CreateUnexpectedLicensingError(Exception exception) =>
        new LicensingError(ErrorKind.UnexpectedError, $"Unexpected licensing error: {exception?.Message}");

    /// <summary>
    /// Embeds the path verbatim in the message, so the user sees which file failed.
    /// </summary>
    public static IError CreateFailedModelReadingError(string path) =>
        new LicensingError(ErrorKind.FailedModelReading, $"The license data at '{path}' could not be read.");

    public static IError CreateFailedModelWritingError(string path) =>
        new LicensingError(ErrorKind.FailedModelWriting, $"The license data could not be written to '{path}'.");

    public static IError CreateExpiredLicenseError(DateTime expirationDate) => new ExpiredLicenseError(expirationDate);

    /// <summary>
    /// Takes DateTime.UtcNow as the current date, so the message shows the start date next to the
    /// UTC time of the failure.
    /// </summary>
    public static IError CreateEarlyLicenseUsageError(DateTime startDate) => new EarlyLicenseUsageError(startDate, DateTime.UtcNow);

    /// <summary>
    /// Like the early-usage error, it compares the last use with the present UTC time taken at
    /// creation.
    /// </summary>
    public static IError CreateInconsistentDatesLicensingError(DateTime lastTimeUsed) =>
        new InconsistentDatesLicensingError(lastTimeUsed, DateTime.UtcNow);

    public static IError CreateMaxLicenseUnitsExceededError(string unitType, long unitsLeft, long unitsRequiredForThisExecution) =>
        new MaxLicenseUnitsExceededError(unitType, unitsLeft, unitsRequiredForThisExecution);

    public static IError CreateExecutionModeNotSupportedError(ExecutionMode requestedExecutionMode, ExecutionMode supportedExecutionMode) =>
        new ExecutionModeNotSupportedError(requestedExecutionMode, supportedExecutionMode);

    public static IError CreateFeatureNotSupportedError(string featureName) => new FeatureNotSupportedError(featureName);

    public static IError CreateMaxDownloadsReachedError(int availableActivations) => new MaxDownloadsReachedError(availableActivations);

    /// <summary>
    /// Kinds joined by "or" share one message. Any kind not listed falls to the last arm, so
    /// NotEnoughAccumulatedUnits yields "Licensing error: NotEnoughAccumulatedUnits.".
    /// </summary>
    private static string MessageFor(ErrorKind kind) => kind switch
    {
        ErrorKind.NoActiveLicense or ErrorKind.ActiveLicenseNotFound => "There is no active license. Install a license first.",
        ErrorKind.ApplicationLicenseMismatch => "The license is not for this product.",
        ErrorKind.FailedDownload => "The license could not be downloaded.",
        ErrorKind.NoInternetConnection or ErrorKind.RequestCannotReachLicensingServer => "The licensing service could not be reached. Check the internet connection.",
        ErrorKind.RemoteCommunicationError => "The communication with the licensing service failed.",
        ErrorKind.InvalidFingerprint or ErrorKind.FingerprintVerificationFailed => "The input code does not match the code the license was issued for.",
        ErrorKind.LicenseDoesNotExist => "The license does not exist.",
        ErrorKind.InvalidParameters => "The parameters are not valid.",
        ErrorKind.InvalidCodeDescriptor => "The input code could not be described.",
        ErrorKind.UnexpectedSerialNumberOutput => "The machine serial number could not be read.",
        _ => $"Licensing error: {kind}.",
    };
}
