/*
 * Checks a product execution request in three stages and returns the outcome as a
 * ControllerValidationResult. The stages are the product's own parameter check, building the code
 * descriptor from the input path, and license validation against a fingerprint of the input files.
 * A failure in either of the first two stages stops the chain, and its error becomes the result
 * status. The descriptor from the last call that passed parameter validation is kept in a field,
 * so CanWorkerBeExecuted can later compare worker extensions with the extensions found in the
 * input. A non-empty license key is checked online; otherwise the locally active license is
 * checked.
 */
using Miberia.Common.Contracts;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Controller.ErrorHandling;
using Miberia.Common.Controller.Extensions;
using Miberia.Common.Controller.Utilities;

namespace Miberia.Common.Controller;

public class ControllerValidator(string codeProcessorProductId, ControllerDependencies dependencies, ControllerSettings settings)
{
    private readonly ControllerDependencies dependencies = dependencies;
    private readonly ControllerSettings settings = settings;
    private readonly string codeProcessorProductId = codeProcessorProductId;

    /// <summary>
    /// Set by ValidateAndGetCodeDescriptor each time parameter validation passes, or null if
    /// building the descriptor then threw. A call that fails parameter validation leaves the
    /// earlier value in place. Read by CanWorkerBeExecuted.
    /// </summary>
    private CodeDescriptor? codeDescriptor;

    /// <summary>
    /// Validates the code processor parameters (not licensing).
    /// Returns the Code Descriptor that will be used for the validation.
    /// Also returns the input code Fingerprint that will be used for the license validation.
    /// </summary>
    /// <param name="productExecutionParameters">Parameters of running the product.</param>
    public ControllerValidationResult ValidateAndGetCodeDescriptor(ProductExecutionParameters productExecutionParameters, out CodeDescriptor? codeDescriptor, out IFingerprint? inputCodeFingerprint, string licenseKey)
    {
        // Both outputs start as null, so every early return hands back null for whatever was not
        // reached.
        codeDescriptor = null;
        inputCodeFingerprint = null;

        if (TryValidateParameters(productExecutionParameters, out var validationError))
        {            
            // Assigns the field and the out parameter in one step, so later worker checks see the
            // same descriptor the caller receives.
            this.codeDescriptor = codeDescriptor = TryGetCodeDescriptor(productExecutionParameters, out var codeDescriptorError);
            
            // if codedescriptor is null, it means there was an error, and we should return it, otherwise continue with fingerprint and license validation
            if (this.codeDescriptor == null)
            {
                // Fingerprint and license checks are skipped here, so inputCodeFingerprint stays
                // null and the status carries the InvalidCodeDescriptorError.
                return new ControllerValidationResult()
                {
                    codeDescriptor = codeDescriptor,
                    status = new Status(codeDescriptorError)
                };
            }

            // The fingerprint is built from the descriptor's project and file lists, so it can
            // only be computed once a descriptor exists.
            inputCodeFingerprint = CalculateFingerprint(productExecutionParameters.InputPath, codeDescriptor);

            var licenseStatus = ValidateLicense(productExecutionParameters, codeDescriptor, inputCodeFingerprint, licenseKey);

            return new ControllerValidationResult()
            {
                codeDescriptor = codeDescriptor,
                status = licenseStatus
            };
        }
        else
        {
            // On this path codeDescriptor is still the null set at the top of the method.
            return new ControllerValidationResult()
            {
                codeDescriptor = codeDescriptor,
                status = new Status(validationError)
            };
        }
    }

    private Status ValidateLicense(ProductExecutionParameters productExecutionParameters, CodeDescriptor codeDescriptor, IFingerprint inputCodeFingerprint, string licenseKey)
    {
        Status licenseStatus;
        // Null and empty keys both select the active-license path. For example, "" goes to
        // ValidateActiveLicense, while any non-empty key goes online.
        if (!string.IsNullOrEmpty(licenseKey))
        {
            licenseStatus = TryValidateOnlineLicenseForExecution(licenseKey,
            this.codeDescriptor,
            productExecutionParameters.ExecutionMode,
            inputCodeFingerprint);
        }
        else
        {
            licenseStatus = ValidateActiveLicense(codeDescriptor, productExecutionParameters.ExecutionMode, inputCodeFingerprint);
        }

        return licenseStatus;
    }

    private bool TryValidateParameters(ProductExecutionParameters productExecutionParameters, out IError error)
    {
        // Exceptions thrown during parameter validation become an InvalidParametersError carrying
        // the exception message, so the caller gets a false result instead of a throw.
        try
        {
            // Passed by ref so the product can fill it in. A false result with no message still
            // produces an InvalidParametersError, with an empty text.
            var errorMessage = string.Empty;
            if(ValidateParameters(productExecutionParameters, ref errorMessage))
            {
                error = null;
                return true;
            }

            error = new InvalidParametersError(errorMessage);
            return false;
        }
        catch (Exception ex)
        {
            var message = "There was an exception trying to validate parameters";
            dependencies.ControllerLogger.LogError(ex, message);
            error = new InvalidParametersError(ex.Message);
            return false;
        }
    }

    private CodeDescriptor? TryGetCodeDescriptor(ProductExecutionParameters productExecutionParameters, out IError error)
    {
        // A null return is the failure signal that the caller checks. The error holds the
        // exception message.
        try
        {
            error = null;
            return GetCodeDescriptor(productExecutionParameters.InputPath);
        }
        catch (Exception ex)
        {
            var message = "There was an exception getting the code descriptor";
            dependencies.ControllerLogger.LogError(ex, message);
            error = new InvalidCodeDescriptorError(ex.Message);
            return null;
        }
    }

    private IFingerprint CalculateFingerprint(string inputPath, CodeDescriptor codeDescriptor)
    {
        dependencies.ControllerLogger.LogDebug("Calculating fingerprint");
        IFingerprint fingerprint = dependencies.FingerprintManager.CreateFingerprintFromCodeDescriptor(inputPath, codeDescriptor);
        dependencies.ControllerLogger.LogDebug("Fingerprint information " + fingerprint.ToString());
        // The fingerprint's string form is both logged and sent to the monitor under this
        // product's id.
        dependencies.ControllerMonitor.ReportFingerprintEvent(codeProcessorProductId, fingerprint.ToString()!);
        return fingerprint;
    }

    public bool CanWorkerBeExecuted(IEnumerable<string> supportedExtensions)
    {
        // The ".*" entry accepts any input, even before a descriptor exists. Otherwise at least
        // one supported extension must appear in FoundExtensions. For example, {".sql"} against
        // found {".sql", ".txt"} gives true, and it gives false while the descriptor is null.
        return supportedExtensions.Contains(".*")
        || supportedExtensions.Any(x => codeDescriptor != null && codeDescriptor.FoundExtensions.Contains(x));
    }

    /// <summary>
    /// Validates parameters.
    /// </summary>
    /// <param name="productExecutionParameters">Parameters of the execution.</param>
    /// <param name="errorMessage">The error message.</param>
    private bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string errorMessage)
    {
        dependencies.ControllerLogger.LogInfo("Starting to validate parameters");
        dependencies.ControllerLogger.LogInfo("Parameters to validate: " + productExecutionParameters.GetSummary());
        // The product decides validity and may also set a message. A non-empty message is logged
        // as an error even when validation succeeds.
        var isValid = settings.CodeProcessorProduct.ValidateParameters(productExecutionParameters, ref errorMessage);

        dependencies.ControllerLogger.LogInfo("Validation of parameters: " + (isValid == true ? "Success" : "Fail"));
        if (!string.IsNullOrEmpty(errorMessage))
        {
            dependencies.ControllerLogger.LogError(errorMessage);
        }

        // Reported whether validation passed or failed, together with the mode, the extra
        // parameters and any message.
        dependencies.ControllerMonitor.ReportParametersValidationEvent(codeProcessorProductId, isValid, productExecutionParameters.ExecutionMode.ToString(), productExecutionParameters.AdditionalParameters, errorMessage);
        return isValid;
    }

    /// <summary>
    /// Gets the code descriptor.
    /// </summary>
    /// <param name="inputPath">The input path.</param>
    private CodeDescriptor GetCodeDescriptor(string inputPath)
    {     
        dependencies.ControllerLogger.LogDebug("Getting code descriptor");
        var codeDescriptor = settings.CodeProcessorProduct.GetCodeDescriptor(inputPath);
        dependencies.ControllerLogger.LogDebug("Code descriptor information" + codeDescriptor.GetSummary());

        // The metrics event is only emitted when the product built a descriptor without throwing.
        dependencies.ControllerMonitor.ReportCodeMetricsEvent(codeProcessorProductId, codeDescriptor);
        return codeDescriptor;
    }

    /// <summary>
    /// Tries to validate the active license for client side execution.
    /// </summary>
    /// <param name="codeDescriptor">The code descriptor.</param>
    /// <param name="requestedExecutionMode">Execution mode requested while running.</param>
    /// <param name="fingerprint">The current input code fingerprint.</param>
    private Status ValidateActiveLicense(CodeDescriptor codeDescriptor, ExecutionMode requestedExecutionMode, IFingerprint fingerprint)
    {
        // The model is read before validation. When it is null, the outcome is only logged and no
        // license monitor events are sent.
        var activeLicenseModel = dependencies.LicenseManager.ActiveLicenseModel;

        dependencies.ControllerLogger.LogInfo("Starting to validate active license");

        Status status;
        if (dependencies.LicenseManager.TryValidateActiveLicense(codeDescriptor, requestedExecutionMode, fingerprint, out IError? licenseError))
        {
            status = Status.CreateSuccessfulValidationStatus();
        }
        else
        {
            status = new Status(licenseError);
        }

        dependencies.ControllerLogger.LogInfo($"Active license validation: " + status.Message);

        if (activeLicenseModel != null)
        {
            dependencies.ControllerLogger.LogDebug("License information" + activeLicenseModel.GetSummary());
            // The license model is anonymized before its data reaches the monitor.
            dependencies.ControllerMonitor.ReportLicenseDataEvent(codeProcessorProductId, PersonalIdentifiableInformationValidator.AnonymizeLicenseModel(activeLicenseModel));
            dependencies.ControllerMonitor.ReportLicenseValidationEvent(codeProcessorProductId, activeLicenseModel.GUID, status.Successful, status.Message);
        }
        return status;
    }

    /// <summary>
    /// Tries to validate the online license for execution.
    /// </summary>
    /// <param name="licenseKey">The license key.</param>
    /// <param name="inputCodeDescriptor">The input code descriptor.</param>
    /// <param name="requestedExecutionMode">Execution mode requested while running.</param>
    /// <param name="fingerprint">The current input code fingerprint.</param>
    private Status TryValidateOnlineLicenseForExecution(string licenseKey, CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode, IFingerprint fingerprint)
    {
        dependencies.ControllerLogger.LogInfo("Starting to try to validate online license for execution");

        Status status;
        // Unlike the active-license path, this path only converts the manager's result into a
        // Status and sends no monitor events.
        if (dependencies.LicenseManager.TryValidateOnlineLicenseForExecution(licenseKey, inputCodeDescriptor, requestedExecutionMode, fingerprint, out IError? licenseError))
        {
            status = Status.CreateSuccessfulValidationStatus();
        }
        else
        {
            status = new Status(licenseError);
        }

        return status;
    }
}
