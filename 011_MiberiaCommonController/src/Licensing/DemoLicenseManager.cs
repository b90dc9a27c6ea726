/*
 * License manager that builds on the no-license manager but accepts every active-license
 * validation outright, with no logging and no error. At construction it deserializes each supplied
 * byte array into a fingerprint and creates a basic data validator. The fingerprint comparison
 * helper uses that validator and separates a fingerprint mismatch from other licensing failures.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Controller.ErrorHandling;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Fingerprint;
using Miberia.Product.Licensing.LicenseModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Miberia.Product.Licensing.Manager;
using Miberia.Product.Licensing.Manager.DTOs;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.Services;

namespace Miberia.Common.Controller.Licensing;

/// <summary>
/// A license manager that simulates a demo environment by disabling certain checks,
/// such as enforcing that a license is present and active.
/// </summary>
public class DemoLicenseManager : NullLicenseManager
{
    private readonly IReadOnlyList<global::Miberia.Fingerprint.Fingerprint> validFingerprints;
    private readonly LicenseManagerBasicDataValidator basicDataValidator;

    public DemoLicenseManager(ILogger logger, IPublicCryptoService cryptoService,
        IProfileManager profileManager, LicenseSettings licenseSettings, IEnumerable<byte[]> validFingerprintsBytes)
        : base(logger, cryptoService, profileManager, licenseSettings)
    {
        // ToList forces every byte array to be deserialized here. A malformed array therefore
        // fails during construction rather than on a later read.
        validFingerprints = LoadValidFingerprints(validFingerprintsBytes);
        basicDataValidator = new LicenseManagerBasicDataValidator();
    }
    private static IReadOnlyList<global::Miberia.Fingerprint.Fingerprint> LoadValidFingerprints(IEnumerable<byte[]> byteArrays) =>
        byteArrays.Select(LoadFingerprintFromBytes).ToList();

    private static global::Miberia.Fingerprint.Fingerprint LoadFingerprintFromBytes(byte[] bytes)
    {
        // Each array gets its own stream, which is disposed as soon as its fingerprint has been
        // read.
        using var stream = new MemoryStream(bytes);
        return global::Miberia.Fingerprint.Fingerprint.DeserializeFromStream(stream);
    }

    /// <summary>
    /// Returns true with a null error for any descriptor, mode or fingerprint, including null.
    /// Unlike the base class, it does not log.
    /// </summary>
    public override bool TryValidateActiveLicense(CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode,
        IFingerprint fingerprint, out IError? error)
    {
        error = null;
        return true;
    }
    /// <summary>
    /// The validator signals a mismatch by throwing. This helper maps only the InvalidFingerprint
    /// kind to false and returns true when nothing is thrown.
    /// </summary>
    private bool DoFingerprintsMatch(global::Miberia.Fingerprint.Fingerprint expectedFingerprint, global::Miberia.Fingerprint.Fingerprint actualFingerprint)
    {
        try
        {
            basicDataValidator.ValidateFingerprint(actualFingerprint, expectedFingerprint);
            return true;
        }
        catch (LicensingException exception)
        {
            if (exception.Error!.Kind == ErrorKind.InvalidFingerprint)
            {
                return false;
            }
            // Any other licensing error kind is rethrown, so unrelated validation failures are not
            // reported as a plain mismatch.
            throw;
        }
    }
}
