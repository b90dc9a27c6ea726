/*
 * Builds advice for a failed Teradata connection test, suggesting the connection be re-added with
 * the other auth method. Build returns null unless the type is Teradata, the error text looks like
 * an invalid logon and the credentials are BaseTeradataCredentials. The hint then depends on the
 * stored AuthMethod, and any other method yields null.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.Test;

/// <summary>
/// Builds a user-facing hint when a connection test fails in a way that may be corrected
/// by re-adding the connection with a different authentication method.
/// </summary>
internal static class ConnectionTestAuthHint
{
    /// <summary>
    /// Matched case-sensitively as a substring anywhere in the error text. The message below is
    /// matched ignoring case, and either match is enough.
    /// </summary>
    private const string TeradataInvalidLogonMarker = "8017";
    private const string TeradataInvalidLogonMessage = "UserId, Password or Account is invalid";

    internal static string? Build(DbType dbType, DbCredentials credentials, string? errorMessage)
    {
        if (dbType != DbType.Teradata || !IsTeradataInvalidLogon(errorMessage))
            return null;

        if (credentials is not BaseTeradataCredentials teradataCredentials)
            return null;

        return teradataCredentials.AuthMethod switch
        {
            TeradataAuthMethod.Standard =>
                "Teradata rejected standard credentials. Verify the username and password. If your " +
                "organization uses Active Directory/LDAP, recreate the connection with `--auth ldap`.",
            TeradataAuthMethod.Ldap =>
                "Teradata rejected LDAP credentials. If this user is native to Teradata (for example " +
                "td_writer), recreate the connection with `--auth standard`. If LDAP is required, " +
                "confirm the username and password with your IT administrator.",
            _ => null
        };
    }

    /// <summary>
    /// A null or whitespace error never counts as an invalid logon, so Build returns null.
    /// </summary>
    private static bool IsTeradataInvalidLogon(string? errorMessage)
    {
        if (string.IsNullOrWhiteSpace(errorMessage))
            return false;

        return errorMessage.Contains(TeradataInvalidLogonMarker, StringComparison.Ordinal)
               || errorMessage.Contains(TeradataInvalidLogonMessage, StringComparison.OrdinalIgnoreCase);
    }
}
