/*
 * Keeps installed licenses and the active license key in one AES-encrypted profile file. Each
 * operation reads and decrypts the whole file, changes the profile in memory, then encrypts and
 * rewrites the whole file. A missing or empty file is first replaced by an empty profile, so the
 * first read also creates the file and its folder. Failures in any step are caught and returned as
 * licensing errors, not thrown.
 */
namespace Miberia.Product.Licensing.Manager.Services;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Common.Contracts.CodeProcessor;
using Common.Contracts.Controller;
using Interfaces;
using Interfaces.Cryptography;
using LicenseModel;
using LicenseModel.ErrorHandling;
using Utils;
using System.Linq;
public class ProfileManager(
    IPublicCryptoService cryptoService,
    string profileFilePath)
    : IProfileManager
{
    /// <summary>
    /// Name of the folder under the application data folder that holds the profile file.
    /// </summary>
    private const string CompanyName = "Snowflake Inc";
    private const string DefaultProfileFileName = ".profile";
    private const string DefaultDevProfileFileName = ".dev.profile";
    /// <summary>
    /// Single product key under which the active license key is stored and read.
    /// </summary>
    private const string DefaultProductName = "SnowConvert";
    private readonly IPublicCryptoService cryptoService = cryptoService;
    private readonly string profileFilePath = profileFilePath;

    /// <summary>
    /// Derives the path from the platform's application data folder and picks the dev file name
    /// when isDev is true.
    /// </summary>
    public ProfileManager(IPublicCryptoService cryptoService, bool isDev = false)
        : this(cryptoService, GenerateProfilePath(isDev))
    {
    }

    public IReadOnlyList<License> GetInstalledLicenses()
    {
        // An unreadable profile yields an empty list, and the read error is discarded. Licenses in
        // Online mode are filtered out below.
        if (!TryReadProfileFile(out var profile, out _))
            return [];

        return profile.Licenses
            .Where(lic => lic.ExecutionMode != ExecutionMode.Online)
            .ToList()
            .AsReadOnly();
    }

    public bool TrySetActiveLicense(string licenseKey, [MaybeNullWhen(true)] out IError error)
    {
        if (!TryReadProfileFile(out var profile, out error))
        {
            return false;
        }
        // Overwrites any earlier active key for the product. The key is stored as given, without a
        // lookup in Licenses.
        profile.ActiveLicensesForEachProduct[DefaultProductName] = licenseKey;
        return TryWriteProfileFile(profile, out error);
    }

    public bool TryGetActiveLicenseKey([MaybeNullWhen(false)] out string licenseKey, [MaybeNullWhen(true)] out IError error)
    {
        if (!TryReadProfileFile(out var profile, out error))
        {
            licenseKey = null;
            return false;
        }

        // A readable profile with no entry for the product gives ActiveLicenseNotFound rather than
        // an unexpected error.
        if (!profile.ActiveLicensesForEachProduct.TryGetValue(DefaultProductName, out licenseKey))
        {
            error = LicensingErrorFactory.CreateLicensingError(ErrorKind.ActiveLicenseNotFound);
            return false;
        }
        return true;
    }

    public bool TryGetInstalledLicense(string licenseKey, [MaybeNullWhen(false)] out License license, [MaybeNullWhen(true)] out IError error)
    {
        if (!TryReadProfileFile(out var profile, out error))
        {
            license = null;
            return false;
        }
        // If several installed licenses share the key, the one with the latest EndDate wins. For
        // example, of two copies ending in consecutive years, the later one is returned.
        license = profile.Licenses
            .OrderByDescending(l => l.EndDate)
            .FirstOrDefault(l => l.GUID == licenseKey);
        if (license is not null)
            return true;

        error = LicensingErrorFactory.CreateUnexpectedLicensingError(new Exception("License was not installed."));
        return false;
    }

    public bool TryInstallLicense(License license, [MaybeNullWhen(true)] out IError error)
    {
        // Installing is the same replace-or-add as updating, so reinstalling a key replaces the
        // stored copy.
        return TryUpdateLicense(license, out error);
    }

    public bool TryUpdateLicense(License license, [MaybeNullWhen(true)] out IError error)
    {
        if (!TryReadProfileFile(out var profile, out error))
        {
            return false;
        }
        // Removing every entry with the same GUID before adding keeps one copy per key. The new
        // license goes to the end of the list.
        RemoveLicenseFromProfile(profile, license.GUID);
        profile.Licenses.Add(license);
        return TryWriteProfileFile(profile, out error);
    }

    private static void RemoveLicenseFromProfile(Profile profile, string licenseKey)
    {
        profile.Licenses = profile.Licenses.Where(l => l.GUID != licenseKey).ToList();
    }

    /// <summary>
    /// A zero-length file counts as missing, so it is re-initialised instead of passed to
    /// decryption.
    /// </summary>
    private static bool FileDoesNotExistOrIsEmpty(string filePath)
        => !File.Exists(filePath) || new FileInfo(filePath).Length == 0;

    private bool TryReadProfileFile([MaybeNullWhen(false)] out Profile profile, [MaybeNullWhen(true)] out IError error)
    {
        try
        {
            // Reading can therefore write: the empty profile is saved before it is returned.
            if (FileDoesNotExistOrIsEmpty(profileFilePath))
                return TryCreateEmptyProfileFile(out profile, out error);

            var rawProfile = File.ReadAllBytes(profileFilePath);
            // Blocks on the async decryption. A faulted task throws through Result as an
            // AggregateException, which the catch below turns into an unexpected licensing error.
            profile = cryptoService.DecryptObjectWithAes<Profile>(rawProfile).Result;
            error = null;
            return true;
        }
        catch (Exception ex)
        {
            profile = null;
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(ex);
            return false;
        }
    }

    private bool TryCreateEmptyProfileFile([MaybeNullWhen(false)] out Profile profile, [MaybeNullWhen(true)] out IError error)
    {
        // Both collections are created so that later Add and indexer calls work. The profile is
        // assigned before the write, so it is non-null even when the write fails and false is
        // returned.
        profile = new()
        {
            Licenses = new List<License>(),
            ActiveLicensesForEachProduct = new Dictionary<string, string>(),
        };
        return TryWriteProfileFile(profile, out error);
    }

    /// <summary>
    /// Public though not on the interface. It overwrites the file with the full encrypted profile.
    /// </summary>
    public bool TryWriteProfileFile(Profile profile, [MaybeNullWhen(true)] out IError error)
    {
        try
        {
            if (!File.Exists(profileFilePath))
            {
                // The parent folder is created first, because creating the file inside a missing
                // folder would throw.
                var profileFileDirectory = new FileInfo(profileFilePath).Directory!;
                if (!profileFileDirectory.Exists)
                    profileFileDirectory.Create();
                // File.Create returns an open stream. Disposing it at once releases the handle
                // before WriteAllBytes reopens the file.
                File.Create(profileFilePath).Dispose();
            }
            var profileBytes = cryptoService.EncryptObjectWithAes<Profile>(profile);
            File.WriteAllBytes(profileFilePath, profileBytes);
            error = null;
            return true;
        }
        catch (Exception ex)
        {
            error = LicensingErrorFactory.CreateUnexpectedLicensingError(ex);
            return false;
        }
    }

    private static string GenerateProfilePath(bool isDev)
    {
        var baseFolder = OperativeSystemPlatformUtil.GetApplicationDataFolder();
        var profileFileName = isDev ? DefaultDevProfileFileName : DefaultProfileFileName;
        // With isDev true, the result is the application data folder, then the company folder,
        // then .dev.profile.
        return Path.Combine(baseFolder, CompanyName, profileFileName);
    }
}
