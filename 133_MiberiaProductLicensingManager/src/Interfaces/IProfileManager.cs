using Miberia.Product.Licensing.LicenseModel;
namespace Miberia.Product.Licensing.Manager.Interfaces;

using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Common.Contracts.Controller;





/// <summary>
/// Local store of installed licenses plus the active license key for each product.
/// </summary>
public interface IProfileManager
{
    /// <summary>
    /// Gets all installed licenses that are not of online type
    /// </summary>
    /// <returns>A collection of installed licenses</returns>
    IReadOnlyList<License> GetInstalledLicenses();

    /// <summary>
    /// Does not check that the key is installed.
    /// </summary>
    bool TrySetActiveLicense(string licenseKey, 
        [MaybeNullWhen(true)] out IError error);
    
    /// <summary>
    /// Fails both when the profile cannot be read and when no license is active.
    /// </summary>
    bool TryGetActiveLicenseKey(
        [MaybeNullWhen(false)] out string licenseKey, 
        [MaybeNullWhen(true)] out IError error);

    /// <summary>
    /// Returns an error instead of null when no license with that key exists.
    /// </summary>
    bool TryGetInstalledLicense(string licenseKey, 
        [MaybeNullWhen(false)] out License license, 
        [MaybeNullWhen(true)] out IError error);

    /// <summary>
    /// Same as update: an existing license with the same key is replaced.
    /// </summary>
    bool TryInstallLicense(License license, 
        [MaybeNullWhen(true)] out IError error);

    /// <summary>
    /// Updates a license on the profile, replacing any installed license with the same key.
    /// </summary>
    /// <param name="license">Updated license instance.</param>
    /// <param name="error">Output variable where a error object can be placed in the case actions needed to update the given license fail.</param>
    /// <returns>
    /// Boolean indicating if the license was updated.
    /// </returns>
    bool TryUpdateLicense(License license, [MaybeNullWhen(true)] out IError error);
}
