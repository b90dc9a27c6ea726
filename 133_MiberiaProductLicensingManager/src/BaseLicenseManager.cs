/*
 * Holds the two license sources every manager shares, a license-file reader and a
 * licensing-service client, and implements the two look-ups that only read a license without
 * installing or activating it. Installing, activating, validating and workload operations are
 * abstract, so each subclass decides them. Subclasses reach both sources through the protected
 * properties, which the constructor sets once and which are read-only afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.NewServices;

namespace Miberia.Product.Licensing.Manager;

/// <summary>
/// Base of the license managers: holds the license file and licensing-service access and answers
/// the two license look-ups; everything else is decided by each manager.
/// </summary>
public abstract class BaseLicenseManager : ILicenseManager
{
    /// <summary>
    /// Stores both collaborators exactly as given, with no checks, so a subclass must pass usable
    /// instances before the look-ups below can work.
    /// </summary>
    protected BaseLicenseManager(ILicenseFileManager licenseFileManager, ILicenseApiManager licenseApiManager)
    {
        LicenseFileManager = licenseFileManager;
        LicenseApiManager = licenseApiManager;
    }

    /// <summary>
    /// Get-only, so it stays the instance handed to the constructor for the whole lifetime of the
    /// manager.
    /// </summary>
    protected ILicenseFileManager LicenseFileManager { get; }

    protected ILicenseApiManager LicenseApiManager { get; }

    public abstract ILicenseModel? ActiveLicenseModel { get; }

    /// <summary>
    /// Every Try method here follows one contract: it returns true with a null error on success, or
    /// false with an error set, as MaybeNullWhen(true) declares.
    /// </summary>
    public abstract bool TryInstallAndActivateLicense(string licenseKey, [MaybeNullWhen(true)] out IError error, bool isUpdating = false);

    public abstract bool TryInstallAndActivateLicenseFromFile(string licenseFilePath, [MaybeNullWhen(true)] out IError error);

    /// <summary>
    /// Has two outputs: licenseModel is non-null only when the method returns true, and error is
    /// non-null only when it returns false.
    /// </summary>
    public abstract bool TryLoadActiveLicense([MaybeNullWhen(false)] out ILicenseModel licenseModel, [MaybeNullWhen(true)] out IError error);

    public abstract bool TryValidateActiveLicense(CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode,
        IFingerprint fingerprint, [MaybeNullWhen(true)] out IError error);

    public abstract bool TryApplyWorkloadToActiveLicense(long units, [MaybeNullWhen(true)] out IError error);

    public abstract bool TryApplyWorkloadForOnlineLicense(long units, string licenseKey, bool discount, [MaybeNullWhen(true)] out IError error);

    public abstract bool TryInstallAndActivateFreeLicenseByProperty(string propertyName, string propertyValue, [MaybeNullWhen(true)] out IError error);

    public abstract bool TryCreateFreeProductLicense(string email, [MaybeNullWhen(true)] out IError error);

    public abstract bool TryValidateOnlineLicenseForExecution(string licenseKey, CodeDescriptor inputCodeDescriptor,
        ExecutionMode requestedExecutionMode, IFingerprint fingerprint, [MaybeNullWhen(true)] out IError error);

    public abstract IEnumerable<ILicenseModel> GetInstalledLicenses();

    public abstract bool CreateConversionLicense(RequestConversionLicenseDto requestConversionLicenseDto, [MaybeNullWhen(true)] out IError error);

    /// <summary>
    /// Asks the licensing service for the license of this key.
    /// </summary>
    public virtual bool GetLicenseModelByKey(string licenseKey, [MaybeNullWhen(false)] out ILicenseModel queriedLicenseModel) =>
        LicenseApiManager.ReadLicense(licenseKey, out queriedLicenseModel);

    /// <summary>
    /// Reads a license file without installing it.
    /// </summary>
    public virtual bool GetLicenseModelByFilePath(string licenseFilePath, [MaybeNullWhen(false)] out ILicenseModel queriedLicenseModel)
    {
        // The loader's error output is discarded, so a false result from this look-up carries no
        // reason for the failure.
        if (LicenseFileManager.TryLoadLicenseFile(licenseFilePath, out var license, out _))
        {
            queriedLicenseModel = license;
            return true;
        }

        // Assigned explicitly because out parameters need a value on every path; callers get a
        // model only when the result is true.
        queriedLicenseModel = null;
        return false;
    }
}
