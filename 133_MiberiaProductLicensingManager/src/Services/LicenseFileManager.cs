using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Miberia.Common.Contracts.Controller;
using Miberia.Product.Licensing.LicenseModel;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.NewServices;

namespace Miberia.Product.Licensing.Manager.Services;

/// <summary>
/// Base class for standalone license file writing and reading
/// </summary>
public class LicenseFileManager: ILicenseFileManager
{
    private readonly IPublicCryptoService cryptoService;

    /// <summary>
    /// Constructor for the class
    /// </summary>
    /// <param name="cryptoService">Service used to encrypt and decrypt received license</param>
    public LicenseFileManager(IPublicCryptoService cryptoService)
    {
        this.cryptoService = cryptoService;
    }

    /// <summary>
    /// Tries to read a license file and deserializes it to a license object.
    /// </summary>
    /// <param name="licenseFilePath">The path to the license file.</param>
    /// <param name="license">Out parameter. It receives the license model</param>
    /// <param name="error">Out parameter. It receives error information</param>
    /// <returns>Returns true if the license object is deserialized properly.</returns>
    public bool TryLoadLicenseFile(
        string licenseFilePath,
        [MaybeNullWhen(false)] out License license,
        [MaybeNullWhen(true)] out IError error)
    {
        // A missing file reports the same reading error as an IOException, so callers cannot tell
        // them apart.
        if (!File.Exists(licenseFilePath))
        {
            error = LicensingErrorFactory.CreateFailedModelReadingError(licenseFilePath);
            license = null;
            return false;
        }

        try
        {
            var encryptedLicense = File.ReadAllBytes(licenseFilePath);
            // Blocking on Result wraps decryption failures in AggregateException, so they reach
            // the generic catch, not the LicensingException one.
            license = cryptoService.DecryptObjectWithAes<License>(encryptedLicense).Result;
            error = null;
            return true;
        }
        catch (IOException)
        {
            error = LicensingErrorFactory.CreateFailedModelReadingError(licenseFilePath);
            license = null;
            return false;
        }
        catch (LicensingException e)
        {
            error = e.Error;
            license = null;
            return false;
        }
        catch (Exception e)
        {
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(e);
            license = null;
            return false;
        }
    }
    
    /// <summary>
    /// Tries to write a license file from a license object.
    /// </summary>
    /// <param name="license">The license object.</param>
    /// <param name="licenseFilePath">The path to the license file.</param>
    /// <param name="error">Out parameter. It receives error information</param>
    /// <returns>Returns true if the license object is serialized properly.</returns>
    public bool TryWriteStandaloneLicenseFile(License license, string licenseFilePath, [MaybeNullWhen(true)] out IError error)
    {
        try
        {
            var encryptedLicense = cryptoService.EncryptObjectWithAes(license);
            // WriteAllBytes overwrites any existing file and is not atomic; a failure midway can
            // leave a truncated file.
            File.WriteAllBytes(licenseFilePath, encryptedLicense);
            error = null;
            return true;
        }
        catch (IOException)
        {
            // Unlike the read path, this leaves nothing to clear because there is no license out
            // parameter.
            error = LicensingErrorFactory.CreateFailedModelWritingError(licenseFilePath);
            return false;
        }
        catch (LicensingException e)
        {
            error = e.Error;
            return false;
        }
        catch (Exception e)
        {
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(e);
            return false;
        }
    }
}
