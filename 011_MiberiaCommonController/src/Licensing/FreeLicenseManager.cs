using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Utils.LoggerUtils;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Miberia.Product.Licensing.Manager;
using Miberia.Product.Licensing.Manager.DTOs;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.Services;

namespace Miberia.Common.Controller.Licensing;

/// <summary>
/// Represents a license manager that extends the functionality of <c>LicenseManager</c>
/// and handles interactions with software licenses. This class includes obfuscation as a
/// security measure to prevent unauthorized modifications.
/// </summary>
/// <remarks>
/// This class is designed to interact with applications that require a valid license for operation.
/// It verifies license validity and controls application execution based on licensing constraints.
/// Obfuscation is applied to ensure the integrity and security of the licensing logic by preventing
/// reverse engineering or tampering with critical license handling mechanisms.
/// </remarks>
[Obfuscation(Exclude = false, ApplyToMembers = true)]
public class FreeLicenseManager : LicenseManager
{
    /// <summary>
    /// Validation and workload calls go to this instance, so the free mode never consumes units or
    /// rejects a run.
    /// </summary>
    private readonly NullLicenseManager nullLicenseManager;

    /// <summary>
    /// The base LicenseManager gets only settings and crypto; the logger and profile manager are
    /// used solely by the delegate.
    /// </summary>
    public FreeLicenseManager(ILogger logger, IPublicCryptoService publicCryptoService,
        IProfileManager profileManager, LicenseSettings licenseSettings) : base(licenseSettings, publicCryptoService)
    {
        this.nullLicenseManager = new NullLicenseManager(logger, publicCryptoService, profileManager,
            licenseSettings);
    }

    /// <summary>
    /// Delegating means success is reported and the units are only logged, never deducted.
    /// </summary>
    public override bool TryApplyWorkloadToActiveLicense(long units, [MaybeNullWhen(true)] out IError? error)
    {
        return nullLicenseManager.TryApplyWorkloadToActiveLicense(units, out error);
    }

    /// <summary>
    /// Validation is delegated too, so a free run passes regardless of descriptor, mode or
    /// fingerprint.
    /// </summary>
    public override bool TryValidateActiveLicense(CodeDescriptor inputCodeDescriptor, ExecutionMode requestedExecutionMode,
        IFingerprint fingerprint, out IError? error)
    {
        return nullLicenseManager.TryValidateActiveLicense(inputCodeDescriptor, requestedExecutionMode,
            fingerprint, out error);
    }
}
