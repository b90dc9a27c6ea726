/*
 * Validates a License for activation or for execution on top of the basic data checks. Both public
 * entry points first verify the license signature through the crypto service, then run the
 * inherited checks. They turn every outcome into a bool plus an IError instead of letting
 * exceptions escape. Activation checks only the dates, while execution also checks units,
 * execution mode and fingerprint.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;
using Miberia.Product.Licensing.LicenseModel;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;

namespace Miberia.Product.Licensing.Manager.Services;

/// <summary>
/// Represents a license manager validator
/// </summary>
public class LicenseManagerValidator : LicenseManagerBasicDataValidator, ILicenseManagerValidator
{
    private readonly IPublicCryptoService cryptographyService;

    public LicenseManagerValidator(IPublicCryptoService cryptographyService)
    {
        this.cryptographyService = cryptographyService;
    }

    private void InternalCheckExecutionRestrictions(ILicenseModel licenseModel, CodeDescriptor codeDescriptor, ExecutionMode requestedExecutionMode,
        IFingerprint? inputFingerprint)
    {
        // The order decides which error is reported: dates, then units, then mode, then
        // fingerprint. The first failing check throws, and the checks after it are skipped.
        ValidateDates(licenseModel);
        ValidateUnits(licenseModel, codeDescriptor);
        ValidateExecutionMode(licenseModel, requestedExecutionMode);
        // Both fingerprints are cast to the concrete Fingerprint class. An IFingerprint of any
        // other type throws InvalidCastException, which the public callers turn into an unexpected
        // licensing error.
        ValidateFingerprint((Fingerprint.Fingerprint)inputFingerprint!, (Fingerprint.Fingerprint)licenseModel.Fingerprint!);
    }
    
    private void InternalCheckActivationRestrictions(ILicenseModel licenseModel)
    {
        ValidateDates(licenseModel);
    }

    /// <summary>
    /// Check for activation restrictions
    /// </summary>
    /// <param name="license">License to be validated</param>
    /// <param name="error">Errors found during execution</param>
    /// <returns>Its execution was successful</returns>
    public bool CheckActivationRestriction(License license, [MaybeNullWhen(true)] out IError error)
    {
        try
        {
            var isValidInstallation = ValidateLegalInstallation(license);
            // A bad signature is reported as a generic unexpected error rather than a specific
            // licensing error kind, and the date checks never run.
            if (!isValidInstallation)
            {
                error = LicensingErrorFactory.CreateUnexpectedLicensingError(new System.Exception("Illegal license installation"));
                return false;
            }
            InternalCheckActivationRestrictions(license);
            error = null;
            return true;
        }
        catch (LicensingException e)
        {
            // Rule failures from the validators arrive as LicensingException and keep their own
            // error. Any other exception is wrapped as an unexpected error.
            error = e.Error;
            return false;
        }
        catch (System.Exception e)
        {
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(e);
            return false;
        }
    }

    /// <summary>
    /// Checks for all execution restrictions
    /// </summary>
    /// <param name="license">The license to validate</param>
    /// <param name="inputCodeDescriptor">The code descriptor to validate</param>
    /// <param name="requestedExecutionMode">The requested execution mode</param>
    /// <param name="fingerprint">Fingerprint from the hosting machine</param>
    /// <param name="error">Validation errors (if there's no error this value is null)</param>
    /// <returns>True if everything's successful</returns>
    public bool CheckExecutionRestrictions(License license, CodeDescriptor inputCodeDescriptor,
        ExecutionMode requestedExecutionMode, IFingerprint? fingerprint, [MaybeNullWhen(true)] out IError error)
    {
            try
            {
                bool isValidInstallation = ValidateLegalInstallation(license);
                if (!isValidInstallation)
                {
                    error = LicensingErrorFactory.CreateUnexpectedLicensingError(new System.Exception("Illegal license installation"));
                    return false;
                }
                InternalCheckExecutionRestrictions(license, inputCodeDescriptor, requestedExecutionMode, fingerprint);
                error = null;
                return true;
            }
            catch (LicensingException e)
            {
                error = e.Error;
                return false;
            }
            catch (System.Exception e)
            {
                error = LicensingErrorFactory.CreateUnexpectedLicensingError(e);
                return false;
            }
    }

    private bool ValidateLegalInstallation(License license)
    {
        return ValidateLicenseSignature(license);
    }

    /// <summary>
    /// The license is accepted if either VerifyLicense call succeeds. The second call differs only
    /// in passing false as its third argument. Because the method is virtual, a subclass can
    /// replace the whole signature rule.
    /// </summary>
    protected virtual bool ValidateLicenseSignature(License license)
    {
        return cryptographyService.VerifyLicense(license, license.Signature)
            || cryptographyService.VerifyLicense(license, license.Signature, false);
    }
}
