using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Telemetry;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Result = Snowflake.SnowConvert.Results.Result;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Base class for simple SnowConvert CLI commands that require Snowflake connection resolution.
///
/// Use this base class for commands that:
/// - Complete in seconds or minutes (not suitable for long-running jobs)
/// - Need to resolve Snowflake connection from a saved credential or command-line options
/// - Do not require a project directory
/// - Are primarily informational (e.g. convert, install)
///
/// Only implement ExecuteCommandAsync() - Snowflake resolution, code-unit tracking, and error handling are automatic.
/// </summary>
/// <typeparam name="TSettings">The command settings type (must implement ISnowflakeConnectionSettings)</typeparam>
public abstract class SnowflakeSimpleCommandBase<TSettings>(CommandDependencies dependencies) : SimpleCommandBase<TSettings>(dependencies)
    where TSettings : CommandSettings, ISnowflakeConnectionSettings
{
    protected override async Task<bool> FinalizeSnowflakeResolutionAsync(TSettings settings)
    {
        // Nothing is loaded until connection resolution has finished and produced an id. Otherwise
        // the run continues without Snowflake credentials.
        if (!IsSnowflakeConnectionResolutionCompleted)
        {
            return true;
        }

        if (!HasResolvedSnowflakeConnectionId)
        {
            return true;
        }

        // Credentials already held, for example from a prompt, are kept and not reloaded from the
        // store.
        if (this.ResolvedSnowflakeCredentials is not null)
        {
            await base.FinalizeSnowflakeResolutionAsync(settings);
            return true;
        }

        var credentialLoadResult = await dependencies.CredentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId
        {
            DbType = Databases.Abstractions.DbType.Snowflake,
            Id = ResolvedSnowflakeConnectionId!,
        });

        // Fails both on null and on a credential of another type stored under the same id. The
        // resulting false tells the caller to stop the run.
        if (credentialLoadResult is not BaseSnowflakeCredentials credentials)
        {
            DisplayAndLogError(
                Result.CreateError("CDW0002"),
                "Loaded credentials are not valid Snowflake credentials");
            return false;
        }

        // Stores the loaded credentials with the same id and explicit-connection flag, so the base
        // finalization sees the resolved state it would have had if the credentials had been
        // supplied directly.
        SetResolvedSnowflakeConnection(
            ResolvedSnowflakeConnectionId!,
            UseExplicitSnowflakeConnection,
            credentials);
        await base.FinalizeSnowflakeResolutionAsync(settings);
        return true;
    }

    /// <summary>
    /// Builds the data-plane row identity for a job's HybridDataPublishing rows: the Snowflake
    /// host resolved via profile fallback, the resolved credential id (null for interactive
    /// prompts and for the legacy plain-text index entries, which have no UUID to bind), the
    /// source connection string, the derived or overridden metadata schema, and the platform
    /// affinity. Nulls on profiles lacking host or user.
    /// </summary>
    protected DataConnectionIdentity ResolvedDataIdentity(
        string metadataSchema,
        string? sourceConnection = null,
        string? affinity = null)
        => DataConnectionIdentity.For(
            HasResolvedSnowflakeConnectionId ? ResolvedSnowflakeConnectionId : null,
            sourceConnection,
            metadataSchema,
            affinity);
}
