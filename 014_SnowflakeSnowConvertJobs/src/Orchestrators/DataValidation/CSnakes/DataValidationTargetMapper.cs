using System;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;

/// <summary>
/// Converts the resolved target-lane provider into the Data-Validation
/// composition root's <see cref="SnowflakeConnection"/>.
/// </summary>
internal static class DataValidationTargetMapper
{
    /// <summary>
    /// Maps the resolved provider to a <see cref="SnowflakeConnection"/> for the
    /// composition root.
    /// </summary>
    /// <remarks>
    /// When the provider cannot build a data-validation target and throws
    /// <see cref="NotSupportedException"/>, a failure result naming the unsupported
    /// authenticator is returned instead.
    /// </remarks>
    internal static Result<SnowflakeConnection> TryMap(
        IDataValidationTargetConnection targetProvider,
        string? targetDatabaseOverride)
    {
        // Only NotSupportedException becomes a failure result; any other exception from the
        // provider propagates to the caller.
        try
        {
            return Result<SnowflakeConnection>.Success(
                targetProvider.ToDataValidationTarget(targetDatabaseOverride));
        }
        catch (NotSupportedException ex)
        {
            // The exception message is carried into the error so the user sees which authenticator
            // was refused.
            return Result<SnowflakeConnection>.Failure(ScErrors.Connection.UnsupportedDataValidationAuthenticator(ex.Message));
        }
    }
}
