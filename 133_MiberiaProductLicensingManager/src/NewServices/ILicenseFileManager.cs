/*
 * Loads a license from a file path and writes a license to a standalone file. Both report failure
 * as false with an error.
 */
using Miberia.Common.Contracts.Controller;
using Miberia.Product.Licensing.LicenseModel;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Product.Licensing.Manager.NewServices;

public interface ILicenseFileManager
{
    bool TryLoadLicenseFile(string licenseFilePath, [MaybeNullWhen(false)] out License license, [MaybeNullWhen(true)] out IError error);
    bool TryWriteStandaloneLicenseFile(License license, string licenseFilePath, [MaybeNullWhen(true)] out IError error);
}
