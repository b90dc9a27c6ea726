/*
 * Flattens a licensing error into a data object for the front end. Kind, severity and message are
 * always copied, and extra fields are filled only for the error kinds that carry them. Dispatch is
 * by Kind and then confirmed with a type pattern, so an error whose Kind and runtime type disagree
 * keeps only the common fields. Fields not set for a kind keep their defaults, such as
 * DateTime.MinValue, 0 or null.
 */
using System;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;

namespace Miberia.Common.ElectronCGIAdapter;

public class LicensingErrorDto
{
    /// <summary>
    /// error is dereferenced at once, so it must not be null.
    /// </summary>
    public LicensingErrorDto(IError error)
    {
        this.Kind = error.Kind;
        this.Severity = error.Severity;
        this.Message = error.Message;
        this.AssignRespectiveProperties(error);
    }
    
    private void AssignRespectiveProperties(IError error)
    {
        // Only one case runs per error; any unlisted kind reaches default and returns with only
        // the common fields set.
        switch (error.Kind)
        {
            case ErrorKind.EarlyLicenseUsageError:
                if (error is EarlyLicenseUsageError earlyLicenseUsageError)
                {
                    this.StartDate = earlyLicenseUsageError.StartDate;
                    this.CurrentDate = earlyLicenseUsageError.CurrentDate;
                }
                break;
            case ErrorKind.ExecutionModeNotSupportedError:
                if (error is ExecutionModeNotSupportedError executionModeNotSupportedError)
                {
                    // The source property RequestExecutionMode is copied into
                    // RequestedExecutionMode here.
                    this.RequestedExecutionMode = executionModeNotSupportedError.RequestExecutionMode;
                    this.SupportedExecutionMode = executionModeNotSupportedError.SupportedExecutionMode;
                }
                break;
            case ErrorKind.ExpiredLicenseError:
                if (error is ExpiredLicenseError expiredLicenseError)
                {
                    this.ExpirationDate = expiredLicenseError.ExpirationDate;
                }
                break;
            case ErrorKind.FeatureNotSupportedError:
                if (error is FeatureNotSupportedError featureNotSupportedError)
                {
                    this.FeatureName = featureNotSupportedError.FeatureName;
                }
                break;
            case ErrorKind.InconsistentDatesLicensingError:
                if (error is InconsistentDatesLicensingError inconsistentDatesLicensingError)
                {
                    // CurrentDate is shared with the early-usage case; because only one case runs,
                    // the two never overwrite each other.
                    this.CurrentDate = inconsistentDatesLicensingError.CurrentDate;
                    this.LastTimeUsed = inconsistentDatesLicensingError.LastTimeUsed;
                }
                break;
            case ErrorKind.MaxLicenseUnitsExceededError:
                if (error is MaxLicenseUnitsExceededError maxLicenseUnitsExceededError)
                {
                    this.UnitsLeft = maxLicenseUnitsExceededError.UnitsLeft;
                    this.UnitsRequiredForThisExecution = maxLicenseUnitsExceededError.UnitsRequiredForThisExecution;
                    this.UnitType = maxLicenseUnitsExceededError.UnitType;
                }
                break;
            case ErrorKind.MaxDownloadsReachedError:
                if (error is MaxDownloadsReachedError maxDownloadsReachedError)
                {
                    this.AvailableActivations = maxDownloadsReachedError.AvailableActivations;
                }
                break;
            default:
                return;
        }
        
    }
    
    /// <summary>
    /// Kind, Severity and Message are get-only and set in the constructor; the remaining properties
    /// have private setters written only by AssignRespectiveProperties.
    /// </summary>
    public ErrorKind Kind { get; }
    public ErrorSeverity Severity { get; }
    public string Message { get; }
    public DateTime StartDate { get; private set; }
    public DateTime CurrentDate { get; private set; }   
    public ExecutionMode RequestedExecutionMode { get; private set; }   
    public ExecutionMode SupportedExecutionMode { get; private set; }   
    public string FeatureName { get; private set; }
    public DateTime ExpirationDate { get; private set; }
    public DateTime LastTimeUsed { get; private set; }
    /// <summary>
    /// The unit fields are filled only for MaxLicenseUnitsExceededError; for any other kind they
    /// stay null or 0.
    /// </summary>
    public string UnitType { get; private set; }
    public long UnitsLeft { get; private set; }
    public long UnitsRequiredForThisExecution { get; private set; }
    public int AvailableActivations { get; private set; }

}
