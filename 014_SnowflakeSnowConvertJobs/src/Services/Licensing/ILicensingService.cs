using Miberia.Common.Contracts.Licensing;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Licensing;

/// <summary>
/// Unified licensing service interface that abstracts away the differences between SC-1.0 and SC-2.0
/// licensing systems. All commands and consumers should work with this interface rather than the
/// underlying implementation-specific APIs.
/// </summary>
public interface ILicensingService
{
    /// <summary>
    /// Gets the currently active license (trial, commercial, or free tier fallback).
    /// Returns a failure <see cref="Result"/> when no license could be resolved, so
    /// callers can surface the precise reason rather than a generic message.
    /// </summary>
    Result<ILicenseModel> GetActiveLicense();

    /// <summary>
    /// Activates an offline license from the specified file path.
    /// </summary>
    /// <param name="licensePath">Path to the license file to activate.</param>
    /// <returns>The activated license model on success. On failure carries a typed
    /// <see cref="Error.ExpectedFailure"/> naming the cause (missing/unreadable/
    /// malformed file or expired license); the message distinguishes "already
    /// activated" from a genuine failure.</returns>
    Result<ILicenseModel> ActivateOfflineLicense(string licensePath);

    /// <summary>
    /// Gets the feature flags from the current license.
    /// </summary>
    Dictionary<string, string[]> GetCustomFeatureFlags();
}
