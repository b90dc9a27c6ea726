using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Interfaces;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Licensing;

/// <summary>
/// Service class that provides license related information.
/// </summary>
public class LicensingService : ILicensingService
{
    private readonly IIsolationController controller;

    public LicensingService(IIsolationController controller)
    {
        this.controller = controller;
    }

    /// <summary>
    /// Returns the currently active license on the machine (if any).
    /// </summary>
    /// <returns>The expected <see cref="ILicenseModel"/> as success, otherwise a failure.</returns>
    public Result<ILicenseModel> GetActiveLicense()
    {
        // Having no active license is reported as failure LGN0001, not as an exception.
        var license = controller.GetActiveLicense();

        if (license == null)
        {
            return Result<ILicenseModel>.Failure("LGN0001");
        }

        return Result<ILicenseModel>.Success(license);
    }

    public Result<ILicenseModel> ActivateOfflineLicense(string licensePath)
    {
        var result = controller.ActivateOrInstallLicenseFromFile(licensePath);

        if (!result.Successful)
        {
            // On failure, the kind, severity and message of the error are passed along with code
            // LGN0002.
            return Result<ILicenseModel>.Failure(
                "LGN0002",
                ("ErrorKind", result.Error.Kind),
                ("ErrorSeverity", result.Error.Severity),
                ("ErrorMessage", result.Error.Message));
        }

        // The license model is reloaded from the same file path once activation has succeeded.
        var license = controller.GetLicenseModelByFilePath(licensePath);
        return Result<ILicenseModel>.Success(license);
    }

    public Dictionary<string, string[]> GetCustomFeatureFlags()
    {
        // Any failure, and a null result, both yield an empty map, so callers never receive null.
        try
        {
            var featureFlags = controller.GetCustomFeaturesFlags();
            if (featureFlags == null)
            {
                return new Dictionary<string, string[]>();
            }

            // Convert List<string> to string[] for better JavaScript compatibility
            return featureFlags.ToDictionary(
                kv => kv.Key,
                kv => kv.Value?.ToArray() ?? Array.Empty<string>()
            );
        }
        catch
        {
            // Return empty dictionary on any error
            return new Dictionary<string, string[]>();
        }
    }
}
