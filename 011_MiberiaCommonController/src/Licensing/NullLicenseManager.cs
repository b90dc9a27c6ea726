/*
 * License manager for products that need no license. Installation, validation, loading and
 * workload calls log an informational message and report success with a null error. LogMessage
 * returns true whenever logging returns normally, so the error helper gives null on these paths.
 * Loading the license yields one shared NullLicenseModel. File activation, license conversion and
 * online workload are refused with NotSupportedException. Installed licenses are still read from
 * the profile manager.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Utils.LoggerUtils;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;
using Miberia.Product.Licensing.Manager;
using Miberia.Product.Licensing.Manager.DTOs;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.Services;
using Miberia.Product.Licensing.Manager.Utils;
using Miberia.Common.Contracts.Licensing;
namespace Miberia.Common.Controller.Licensing;

/// <summary>
/// Serves as a base class for managing software license validation and operations.
/// Designed to be extended with specific licensing functionalities, while providing
/// default no-operation implementations for all license-related actions.
/// </summary>
/// <remarks>
/// This class is intended to handle scenarios where no license is required, or where
/// certain operations involving licensing are irrelevant. It ensures non-intrusive
/// compliance validation and avoids interfering with the execution of operations.
/// </remarks>
[Obfuscation(Exclude = false, ApplyToMembers = true)]
public class NullLicenseManager : BaseLicenseManager
{
    private readonly ILogger logger;
    private readonly IProfileManager profileManager;
    /// <summary>
    /// One instance serves as both the active license and the loaded license, so callers always see
    /// the same object. Type checks such as LicenseExtensions' NullLicenseModel test rely on this
    /// type.
    /// </summary>
    private readonly ILicenseModel dummyLicenseModel = new NullLicenseModel();

    public NullLicenseManager(ILogger logger, IPublicCryptoService cryptoService, IProfileManager profileManager, LicenseSettings licenseSettings)
        : base(new LicenseFileManager(cryptoService), new LicenseApiManager(licenseSettings.APIUrl, cryptoService, null))
    {
        this.profileManager = profileManager;
        this.logger = logger;
    }

    /// <summary>
    /// This override never reads a license file or contacts the licensing API; it just returns the
    /// shared placeholder.
    /// </summary>
    public override ILicenseModel ActiveLicenseModel => dummyLicenseModel;

    /// <summary>
    /// The units are ignored. The call logs a message and reports success without changing any
    /// balance.
    /// </summary>
    public override bool TryApplyWorkloadToActiveLicense(long units, out IError? error)
    {
        var message = "The product does not require a license, the workload will not be applied.";
        bool loggingSucceeded = LogMessage(message, out var errorMessage);
        error = HandleErrorWhileLoggingMessageIfNecessary(loggingSucceeded, message, errorMessage);
        return loggingSucceeded;
    }

    public override bool CreateConversionLicense(RequestConversionLicenseDto requestConversionLicenseDto,
        [MaybeNullWhen(true)] out IError? error)
    {
        // No license needed for NullLicenseManager, but we should fail if the user is trying to convert a license.
        throw new NotSupportedException();
    }

    /// <summary>
    /// The key and the isUpdating flag are ignored, and no license is installed.
    /// </summary>
    public override bool TryInstallAndActivateLicense(string licenseKey, out IError? error, bool isUpdating)
    {
        var message = "The product does not require a license, there is no license to install or activate.";
        bool loggingSucceeded = LogMessage(message, out var errorMessage);
        error = HandleErrorWhileLoggingMessageIfNecessary(loggingSucceeded, message, errorMessage);
        return loggingSucceeded;
    }

    /// <summary>
    /// Unlike key-based activation, which logs and succeeds, activation from a file throws, so
    /// callers must be ready for an exception on this path.
    /// </summary>
    public override bool TryInstallAndActivateLicenseFromFile(string licenseFilePath, out IError? error)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// The out model is set before logging so that it is assigned whatever the result.
    /// </summary>
    public override bool TryLoadActiveLicense(out ILicenseModel licenseModel, out IError? error)
    {
        licenseModel = dummyLicenseModel;
        var message = "The product does not require a license, there is not an active license.";
        bool loggingSucceeded = LogMessage(message, out var errorMessage);
        error = HandleErrorWhileLoggingMessageIfNecessary(loggingSucceeded, message, errorMessage);
        return loggingSucceeded;
    }

    /// <summary>
    /// All arguments are ignored, so every request is accepted.
    /// </summary>
    public override bool TryValidateActiveLicense(CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode,
        IFingerprint fingerprint, out IError? error)
    {
        var message = "The product does not require a license, there is not a license to validate.";
        bool loggingSucceeded = LogMessage(message, out var errorMessage);
        error = HandleErrorWhileLoggingMessageIfNecessary(loggingSucceeded, message, errorMessage);
        return loggingSucceeded;
    }

    [ExcludeFromCodeCoverage]
    public override bool TryValidateOnlineLicenseForExecution(string licenseKey, CodeDescriptor inputCodeDescriptor,
        ExecutionMode requestedExecutionMode, IFingerprint fingerprint, out IError? error)
    {
        var message = "The product does not require a license, there is not a license to validate.";
        bool loggingSucceeded = LogMessage(message, out var errorMessage);
        error = HandleErrorWhileLoggingMessageIfNecessary(loggingSucceeded, message, errorMessage);
        return loggingSucceeded;
    }

    /// <summary>
    /// The message is logged at info level. The method returns true with an empty error message,
    /// unless LogInfo itself throws.
    /// </summary>
    private bool LogMessage(string message, out string errorMessage)
    {
        logger.LogInfo(message);
        errorMessage = string.Empty;
        return true;
    }

    /// <summary>
    /// Only a false flag produces an error, which is an unexpected licensing error that wraps the
    /// original message and the logging failure text. A true flag gives null.
    /// </summary>
    private IError? HandleErrorWhileLoggingMessageIfNecessary(bool loggingSucceeded, string message, string errorMessage)
    {
        return loggingSucceeded
            ? null
            : LicensingErrorFactory.CreateUnexpectedLicensingError(
                new ApplicationException(
                    $"There was an error while logging the following message: \"{message}\" because \"{errorMessage}\""));
    }

    [ExcludeFromCodeCoverage]
    public override bool TryInstallAndActivateFreeLicenseByProperty(string propertyName, string propertyValue,
        out IError? error)
    {
        var message = "The product does not require a license, there is no license to install or activate by property.";
        bool loggingSucceeded = LogMessage(message, out var errorMessage);
        error = HandleErrorWhileLoggingMessageIfNecessary(loggingSucceeded, message, errorMessage);
        return loggingSucceeded;
    }

    [ExcludeFromCodeCoverage]
    public override bool TryCreateFreeProductLicense(string email, out IError? error)
    {
        // This reuses the workload message even though it creates a free license; no license is
        // created and the email is ignored.
        var message = "The product does not require a license, the workload will not be applied.";
        bool loggingSucceeded = LogMessage(message, out var errorMessage);
        error = HandleErrorWhileLoggingMessageIfNecessary(loggingSucceeded, message, errorMessage);
        return loggingSucceeded;
    }

    [ExcludeFromCodeCoverage]
    public override bool TryApplyWorkloadForOnlineLicense(long units, string licenseKey, bool discount, out IError? error)
    {
        // Online workload is refused by throwing rather than by returning false with an error.
        throw new NotSupportedException("NullLicenseManager cannot apply workload for online licenses.");
    }

    /// <summary>
    /// This reads real installed licenses from the profile manager, even though the active license
    /// is always the placeholder.
    /// </summary>
    public override IEnumerable<ILicenseModel> GetInstalledLicenses()
    {
        return profileManager.GetInstalledLicenses();
    }
}
