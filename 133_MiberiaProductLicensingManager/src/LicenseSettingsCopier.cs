using Miberia.Product.Licensing.Manager.DTOs;

namespace Miberia.Product.Licensing.Manager;

/// <summary>
/// Copies license settings, so a changed copy leaves the original as it was.
/// </summary>
public static class LicenseSettingsCopier
{
    public static LicenseSettings CopyLicenseSettings(LicenseSettings licenseSettings) => new()
    {
        Product = licenseSettings.Product,
        APIUrl = licenseSettings.APIUrl,
        IsOnlineValidation = licenseSettings.IsOnlineValidation,
        IsDev = licenseSettings.IsDev,
    };
}
