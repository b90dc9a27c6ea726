/*
 * Public licensing surface for clients. It installs and activates licenses from a key, a file or a
 * free property, and loads and validates the active license. It also charges workload, handles
 * online licenses by explicit key and queries installed licenses. Try methods return true on
 * success and otherwise give an error, as their nullability attributes state.
 */
namespace Miberia.Common.Contracts.Licensing;

using System.Collections.Generic;
using Controller;
using CodeProcessor;
using Fingerprint;
using System.Diagnostics.CodeAnalysis;


/// <summary>
/// Interface for license manager that exposes licensing capabilities for external clients.
/// </summary>
public interface ILicenseManager
{
    /// <summary>
    /// Nullable, so callers must handle there being no active license model.
    /// </summary>
    ILicenseModel? ActiveLicenseModel { get; }
    
    /// <summary>
    /// isUpdating defaults to false, mirroring the same flag on the API manager's download method.
    /// </summary>
    bool TryInstallAndActivateLicense(string licenseKey, [MaybeNullWhen(true)] out IError error,
        bool isUpdating = false);

    bool TryInstallAndActivateLicenseFromFile(string licenseFilePath, [MaybeNullWhen(true)] out IError error);
    
    bool TryLoadActiveLicense([MaybeNullWhen(false)] out ILicenseModel licenseModel, [MaybeNullWhen(true)] out IError error);

    bool TryValidateActiveLicense(CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode,
        IFingerprint fingerprint, [MaybeNullWhen(true)] out IError error);

    bool TryApplyWorkloadToActiveLicense(long units, [MaybeNullWhen(true)] out IError error);

    /// <summary>
    /// Unlike the active-license variant, this takes the license key explicitly along with a
    /// discount flag, matching the fields of the workload request.
    /// </summary>
    bool TryApplyWorkloadForOnlineLicense(long units, string licenseKey, bool discount,
        [MaybeNullWhen(true)] out IError error);

    bool TryInstallAndActivateFreeLicenseByProperty(string propertyName, string propertyValue, [MaybeNullWhen(true)] out IError error);

    bool TryCreateFreeProductLicense(string email, [MaybeNullWhen(true)] out IError error);

    bool TryValidateOnlineLicenseForExecution(string licenseKey, CodeDescriptor inputCodeDescriptor,
        ExecutionMode requestedExecutionMode,
        IFingerprint fingerprint, [MaybeNullWhen(true)] out IError error);
    
    IEnumerable<ILicenseModel> GetInstalledLicenses();
    
    bool GetLicenseModelByKey(string licenseKey, [MaybeNullWhen(false)] out ILicenseModel queriedLicenseModel);

    bool GetLicenseModelByFilePath(string licenseFilePath, [MaybeNullWhen(false)] out ILicenseModel queriedLicenseModel);

    bool CreateConversionLicense(RequestConversionLicenseDto requestConversionLicenseDto, [MaybeNullWhen(true)] out IError error);
}
