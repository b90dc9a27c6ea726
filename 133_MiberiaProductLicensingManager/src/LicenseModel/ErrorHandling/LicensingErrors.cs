/*
 * Defines the error type returned through IError and one subclass for each kind that carries data.
 * Each subclass fixes its Kind through the base constructor, and its message is formatted from its
 * primary-constructor parameters, which it also exposes as read-only properties. Message stays
 * settable so the deserializer can put the service's text in place of the built one. The exception
 * at the end stands apart from IError and reports a failed serial-number read.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;

namespace Miberia.Product.Licensing.LicenseModel.ErrorHandling;

/// <summary>
/// A licensing error: its kind, severity and a message for the user. The subclasses carry the
/// data of their kind.
/// </summary>
public class LicensingError : IError
{
    /// <summary>
    /// Severity defaults to Error, and none of the subclasses passes another value.
    /// </summary>
    public LicensingError(ErrorKind kind, string message, ErrorSeverity severity = ErrorSeverity.Error)
    {
        Kind = kind;
        Message = message;
        Severity = severity;
    }

    public ErrorKind Kind { get; }

    public ErrorSeverity Severity { get; }

    /// <summary>
    /// The only mutable member; Kind and Severity are fixed once the error is built.
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// Combines the enum name and the message, for example "InvalidParameters: The parameters are
    /// not valid.".
    /// </summary>
    public override string ToString() => $"{Kind}: {Message}";
}

/// <summary>
/// The "u" format prints the value without converting it to UTC but still appends Z. Passing UTC
/// values, as the factory does for the current date, keeps the message accurate.
/// </summary>
public class EarlyLicenseUsageError(DateTime startDate, DateTime currentDate)
    : LicensingError(ErrorKind.EarlyLicenseUsageError,
        $"The license is not valid yet: it starts on {startDate:u} and the current date is {currentDate:u}.")
{
    public DateTime StartDate { get; } = startDate;
    public DateTime CurrentDate { get; } = currentDate;
}

/// <summary>
/// The message names the supported mode first and the requested mode second, the reverse of the
/// parameter order.
/// </summary>
public class ExecutionModeNotSupportedError(ExecutionMode requestExecutionMode, ExecutionMode supportedExecutionMode)
    : LicensingError(ErrorKind.ExecutionModeNotSupportedError,
        $"The license allows the {supportedExecutionMode} execution mode, but {requestExecutionMode} was requested.")
{
    public ExecutionMode RequestExecutionMode { get; } = requestExecutionMode;
    public ExecutionMode SupportedExecutionMode { get; } = supportedExecutionMode;
}

public class ExpiredLicenseError(DateTime expirationDate)
    : LicensingError(ErrorKind.ExpiredLicenseError, $"The license expired on {expirationDate:u}.")
{
    public DateTime ExpirationDate { get; } = expirationDate;
}

public class FeatureNotSupportedError(string featureName)
    : LicensingError(ErrorKind.FeatureNotSupportedError, $"The license does not include the feature '{featureName}'.")
{
    public string FeatureName { get; } = featureName;
}

public class InconsistentDatesLicensingError(DateTime lastTimeUsed, DateTime currentDate)
    : LicensingError(ErrorKind.InconsistentDatesLicensingError,
        $"The license was last used on {lastTimeUsed:u}, which is after the current date {currentDate:u}. Check the system clock.")
{
    public DateTime LastTimeUsed { get; } = lastTimeUsed;
    public DateTime CurrentDate { get; } = currentDate;
}

/// <summary>
/// For instance, unitType "units" with 50 left and 120 required gives "This execution needs 120
/// units but the license has 50 left.".
/// </summary>
public class MaxLicenseUnitsExceededError(string unitType, long unitsLeft, long unitsRequiredForThisExecution)
    : LicensingError(ErrorKind.MaxLicenseUnitsExceededError,
        $"This execution needs {unitsRequiredForThisExecution} {unitType} but the license has {unitsLeft} left.")
{
    public string UnitType { get; } = unitType;
    public long UnitsLeft { get; } = unitsLeft;
    public long UnitsRequiredForThisExecution { get; } = unitsRequiredForThisExecution;
}

/// <summary>
/// With the usual value of 0 the message reads "The license has no activations left (0
/// available).".
/// </summary>
public class MaxDownloadsReachedError(int availableActivations)
    : LicensingError(ErrorKind.MaxDownloadsReachedError,
        $"The license has no activations left ({availableActivations} available).")
{
    public int AvailableActivations { get; } = availableActivations;
}

/// <summary>
/// The machine serial number could not be read: the platform tool wrote to its error output.
/// </summary>
public class UnexpectedSerialNumberOutputException(string errorOutput, bool fromErrorStream)
    : Exception($"Unexpected output while reading the machine serial number: {errorOutput}")
{
    public string ErrorOutput { get; } = errorOutput;
    public bool FromErrorStream { get; } = fromErrorStream;
}
