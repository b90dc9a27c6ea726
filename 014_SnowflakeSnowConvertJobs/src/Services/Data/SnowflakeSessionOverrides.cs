using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// The role and warehouse a Snowflake connection pins on its sessions, stated so that the local
/// process opens its sessions with them as well.
/// </summary>
/// <remarks>
/// A field on the connection that is blank simply is not passed: the connection then uses the role or
/// warehouse already set on it.
/// </remarks>
internal sealed record SnowflakeSessionOverrides(string? Role, string? Warehouse)
{
    /// <summary>
    /// Placeholder used only in log output; it is never passed to the process.
    /// </summary>
    private const string ConnectionDefault = "(connection default)";

    /// <summary>
    /// Nothing to pin: the sessions use whatever the connection itself says.
    /// </summary>
    public static readonly SnowflakeSessionOverrides None = new(null, null);

    /// <summary>
    /// Overrides read off an already-resolved credentials object, for callers that hold one.
    /// </summary>
    public static SnowflakeSessionOverrides From(DbCredentials credentials)
    {
        // Any other credential type gives None, so a non-Snowflake connection never sets these
        // variables.
        if (credentials is not BaseSnowflakeCredentials snowflakeCredentials)
        {
            return None;
        }

        return new SnowflakeSessionOverrides(
            NullIfBlank(snowflakeCredentials.Role),
            NullIfBlank(snowflakeCredentials.Warehouse)
        );
    }

    /// <summary>
    /// Overrides for a named Snowflake connection. A connection that cannot be loaded leaves the
    /// sessions on the connection's own role and warehouse; the failure is logged rather than thrown.
    /// </summary>
    public static async System.Threading.Tasks.Task<SnowflakeSessionOverrides> ResolveAsync(
        ICredentialsManager credentialsManager,
        string connectionName,
        ILogger logger)
    {
        // A missing manager or a blank name is not treated as an error; sessions just keep the
        // connection's own settings.
        if (credentialsManager == null || string.IsNullOrWhiteSpace(connectionName))
        {
            return None;
        }

        try
        {
            var credentials = await credentialsManager.LoadCredentialsAsync(
                new QualifiedCredentialsId
                {
                    DbType = DbType.Snowflake,
                    Id = connectionName,
                }
            );
            var overrides = From(credentials);
            logger.LogDebug(
                "Snowflake connection {Connection}: passing role {Role} and warehouse {Warehouse} to the local process",
                connectionName,
                overrides.Role ?? ConnectionDefault,
                overrides.Warehouse ?? ConnectionDefault
            );
            return overrides;
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Could not load Snowflake connection {Connection}; the local process uses its own role and warehouse", connectionName);
            return None;
        }
    }

    /// <summary>
    /// Stages the overrides as the variables the <c>dm</c> sessions read, via the Python launcher's
    /// environment rather than its command line.
    /// </summary>
    public void ApplyTo(IDictionary<string, string> environmentVariables)
    {
        // Null fields leave the variable untouched, so values already in the dictionary survive;
        // this relies on From trimming blanks to null.
        if (Role != null)
        {
            environmentVariables["SNOWFLAKE_ROLE"] = Role;
        }

        if (Warehouse != null)
        {
            environmentVariables["SNOWFLAKE_WAREHOUSE"] = Warehouse;
        }
    }

    private static string? NullIfBlank(string? value) =>
        string.IsNullOrWhiteSpace(value) ? null : value.Trim();
}
