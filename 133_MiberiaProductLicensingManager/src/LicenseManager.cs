/*
 * Implements the manager for products that need a license. It keeps installed licenses in a
 * profile and caches the active one in memory. Every path that installs a license funnels through
 * TryInstallAndActivate, whether the license is downloaded by key, loaded from a file, or picked
 * among installed licenses by a property. That helper runs the activation check, installs the
 * license, then marks it active. Every path that uses the active license first calls
 * TryLoadCheckedActiveLicense, which reloads the license from the profile, re-runs the activation
 * check and refreshes or clears the cache. Online operations bypass the profile and only send
 * request DTOs to the licensing service.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;
using Miberia.Product.Licensing.LicenseModel;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;
using Miberia.Product.Licensing.Manager.DTOs;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.Services;

namespace Miberia.Product.Licensing.Manager;

/// <summary>
/// The license manager of products that need a license. Licenses come from the licensing service
/// (by key) or from a license file, are checked (signature and dates) before they are installed in
/// the encrypted profile, and the active one is checked again (signature, dates, units, execution
/// mode, input fingerprint) before every execution. Nothing runs on a license that fails a check.
/// </summary>
public class LicenseManager : BaseLicenseManager
{
    private readonly LicenseSettings licenseSettings;
    private readonly IProfileManager profileManager;
    private readonly ILicenseManagerValidator validator;
    private readonly IWorkloadActionsExecuter workloadActionsExecuter;
    /// <summary>
    /// Backs ActiveLicenseModel and is written only by the two private helpers. It holds the last
    /// license that passed an install or a check, and becomes null after a failed check. The
    /// profile is not read into it until one of those helpers runs.
    /// </summary>
    private License? activeLicense;

    /// <summary>
    /// Builds a ProfileManager from the same crypto service and the settings' IsDev flag, then
    /// chains to the main constructor.
    /// </summary>
    public LicenseManager(LicenseSettings licenseSettings, IPublicCryptoService cryptoService)
        : this(licenseSettings, cryptoService, new ProfileManager(cryptoService, licenseSettings.IsDev))
    {
    }

    /// <summary>
    /// The file and API managers are always created here from the crypto service, and the API
    /// manager uses the settings' APIUrl. Only the profile manager can be supplied from outside.
    /// </summary>
    public LicenseManager(LicenseSettings licenseSettings, IPublicCryptoService cryptoService, IProfileManager profileManager)
        : base(new LicenseFileManager(cryptoService), new LicenseApiManager(licenseSettings.APIUrl, cryptoService))
    {
        this.licenseSettings = licenseSettings;
        this.profileManager = profileManager;
        validator = new LicenseManagerValidator(cryptoService);
        // The workload executer is given the same profile manager instance that stores and
        // activates the licenses.
        workloadActionsExecuter = new WorkloadActionsExecuter(profileManager);
    }

    public override ILicenseModel? ActiveLicenseModel => activeLicense;

    public override bool TryInstallAndActivateLicense(string licenseKey, [MaybeNullWhen(true)] out IError error, bool isUpdating = false)
    {
        // When the download fails, its error is returned unchanged and nothing is installed or
        // activated.
        if (!LicenseApiManager.TryDownloadLicense(licenseKey, out var license, out error, isUpdating))
        {
            return false;
        }

        return TryInstallAndActivate(license, out error);
    }

    public override bool TryInstallAndActivateLicenseFromFile(string licenseFilePath, [MaybeNullWhen(true)] out IError error)
    {
        if (!LicenseFileManager.TryLoadLicenseFile(licenseFilePath, out var license, out error))
        {
            return false;
        }

        return TryInstallAndActivate(license, out error);
    }

    public override bool TryLoadActiveLicense([MaybeNullWhen(false)] out ILicenseModel licenseModel, [MaybeNullWhen(true)] out IError error)
    {
        if (TryLoadCheckedActiveLicense(out var license, out error))
        {
            licenseModel = license;
            return true;
        }

        licenseModel = null;
        return false;
    }

    public override bool TryValidateActiveLicense(CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode,
        IFingerprint fingerprint, [MaybeNullWhen(true)] out IError error)
    {
        // The activation check inside the helper runs first. A license that fails it never reaches
        // the execution restrictions, and the cached license is cleared.
        if (!TryLoadCheckedActiveLicense(out var license, out error))
        {
            return false;
        }

        return validator.CheckExecutionRestrictions(license, inputCodeDescriptor, requestedExecutionMode, fingerprint, out error);
    }

    public override bool TryApplyWorkloadToActiveLicense(long units, [MaybeNullWhen(true)] out IError error)
    {
        if (!TryLoadCheckedActiveLicense(out var license, out error))
        {
            return false;
        }

        // The result separates a workload that was not needed from one that was needed and
        // applied. Only the case where it was needed but not applied counts as a failure.
        var result = workloadActionsExecuter.ApplyWorkloadToLicense(license, units);
        if (result.WorkloadApplicationWasNeeded && !result.WorkloadWasApplied)
        {
            // Uses the executer's own error when it gives one, and otherwise falls back to
            // NotEnoughAccumulatedUnits.
            error = result.Error ?? LicensingErrorFactory.CreateLicensingError(ErrorKind.NotEnoughAccumulatedUnits);
            return false;
        }

        error = null;
        return true;
    }

    /// <summary>
    /// Sends the units as Loc together with the key and the discount flag. Nothing local is checked
    /// or changed.
    /// </summary>
    public override bool TryApplyWorkloadForOnlineLicense(long units, string licenseKey, bool discount, [MaybeNullWhen(true)] out IError error) =>
        LicenseApiManager.RequestWorkloadApplicationForOnlineLicense(
            new WorkloadApplicationDto { LicenseKey = licenseKey, Loc = units, Discount = discount }, out error);

    /// <summary>
    /// Activates the installed license whose property of that name has that value, once it passes
    /// the activation checks.
    /// </summary>
    public override bool TryInstallAndActivateFreeLicenseByProperty(string propertyName, string propertyValue, [MaybeNullWhen(true)] out IError error)
    {
        // The property name is matched case-insensitively against the public instance properties
        // of License, so "guid" selects GUID. An unknown name fails at once with
        // InvalidParameters.
        var property = typeof(License).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        if (property == null)
        {
            error = LicensingErrorFactory.CreateLicensingError(ErrorKind.InvalidParameters);
            return false;
        }

        // Compares each installed license's property value, converted to a string, with
        // propertyValue while ignoring case. A null value converts to an empty string. Among
        // several matches the one with the latest EndDate wins.
        var license = profileManager.GetInstalledLicenses()
            .Where(candidate => string.Equals(Convert.ToString(property.GetValue(candidate)), propertyValue, StringComparison.OrdinalIgnoreCase))
            .OrderByDescending(candidate => candidate.EndDate)
            .FirstOrDefault();
        if (license == null)
        {
            error = LicensingErrorFactory.CreateLicensingError(ErrorKind.LicenseDoesNotExist);
            return false;
        }

        // Even though the chosen license is already installed, it goes through the full install
        // path again, so it is activated only if it passes the activation check.
        return TryInstallAndActivate(license, out error);
    }

    /// <summary>
    /// The licensing service offers no free product licenses to this manager.
    /// </summary>
    public override bool TryCreateFreeProductLicense(string email, [MaybeNullWhen(true)] out IError error)
    {
        // Always fails with an UnexpectedError that wraps a NotSupportedException. It makes no
        // service call.
        error = LicensingErrorFactory.CreateUnexpectedLicensingError(new NotSupportedException("Free product licenses are not available."));
        return false;
    }

    /// <summary>
    /// The fingerprint is cast with as, so any IFingerprint that is not a
    /// Miberia.Fingerprint.Fingerprint is sent as null. The product always comes from the settings.
    /// </summary>
    public override bool TryValidateOnlineLicenseForExecution(string licenseKey, CodeDescriptor inputCodeDescriptor,
        ExecutionMode requestedExecutionMode, IFingerprint fingerprint, [MaybeNullWhen(true)] out IError error) =>
        LicenseApiManager.RequestToValidateLicenseForExecution(new LicenseValidationDto
        {
            LicenseKey = licenseKey,
            ExecutionMode = requestedExecutionMode,
            Fingerprint = fingerprint as Miberia.Fingerprint.Fingerprint,
            CodeDescriptor = inputCodeDescriptor,
            Product = licenseSettings.Product,
        }, out error);

    public override IEnumerable<ILicenseModel> GetInstalledLicenses() => profileManager.GetInstalledLicenses();

    public override bool CreateConversionLicense(RequestConversionLicenseDto requestConversionLicenseDto, [MaybeNullWhen(true)] out IError error) =>
        LicenseApiManager.RequestFreeConversionLicenseCreation(requestConversionLicenseDto, out error);

    /// <summary>
    /// The order matters. Checking first means a failing license is never written to the profile,
    /// and installing before activating means the active GUID always names an installed license.
    /// Short-circuiting leaves error set by the step that failed. The cache changes only when all
    /// three steps succeed, so any failure keeps the previously cached license.
    /// </summary>
    private bool TryInstallAndActivate(License license, [MaybeNullWhen(true)] out IError error)
    {
        if (!validator.CheckActivationRestriction(license, out error)
            || !profileManager.TryInstallLicense(license, out error)
            || !profileManager.TrySetActiveLicense(license.GUID, out error))
        {
            return false;
        }

        activeLicense = license;
        return true;
    }

    private bool TryLoadCheckedActiveLicense([MaybeNullWhen(false)] out License license, [MaybeNullWhen(true)] out IError error)
    {
        license = null;
        // Each step needs the one before it: the active key selects the installed license, and
        // only that license is checked. A failure at any step ends the chain with that step's
        // error.
        if (!profileManager.TryGetActiveLicenseKey(out var licenseKey, out error)
            || !profileManager.TryGetInstalledLicense(licenseKey, out var installed, out error)
            || !validator.CheckActivationRestriction(installed, out error))
        {
            // Clearing the cache makes ActiveLicenseModel null until a later install or check
            // succeeds.
            activeLicense = null;
            return false;
        }

        activeLicense = installed;
        license = installed;
        return true;
    }
}
