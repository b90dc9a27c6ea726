using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Connection;

/// <summary>
/// Preflight verification for Windows Authentication SQL Server connection. Uses <see cref="IKerberosTicketChecker"/> to
/// determine whether Kerberos/SPNEGO step-2 token signing will be able to succeed.
/// </summary>
public class KerberosPreflightService : IKerberosPreflightService
{
    private readonly IPlatformUtils _platformUtils;
    private readonly IKerberosTicketChecker _kerberosChecker;

    public KerberosPreflightService(IPlatformUtils platformUtils, IKerberosTicketChecker kerberosChecker)
    {
        _platformUtils = platformUtils;
        _kerberosChecker = kerberosChecker;
    }

    /// <summary>
    /// Receives a database-agnostic <see cref="DbCredentials"/>, performs the check only when the credential
    /// carries <see cref="EAuthenticationType.Windows"/> authentication on a non-Windows host (the only platform
    /// where <see cref="Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryIntegrated"/> fails with
    /// Kerberos step-2 errors), and returns an actionable error otherwise.
    /// </summary>
    public Result Check(DbCredentials credentials, string connectionDisplayName)
    {
        // Only Windows-authenticated SQL Server credentials on a non-Windows host reach the ticket
        // check; every other credential type, and any Windows host, passes without running it.
        if (credentials is not WindowsSqlServerCredentials || _platformUtils.IsWindows())
        {
            return Result.Success();
        }

        // Only TicketAvailable counts as success; any other status, including ones not named in
        // the reason switch, produces the CNX0027 failure.
        var status = _kerberosChecker.Check();
        if (status == KerberosTicketStatus.Valid)
        {
            return Result.Success();
        }

        var reason = ResolveKerberosReason(status);
        // The status name is passed as its own argument beside the reason so the failure still
        // carries it when the reason text comes from the localizer.
        return Result.Failure("CNX0027", ("Connection Name", connectionDisplayName), ("KerberosStatus", status.ToString()), ("Reason", reason));
    }

    /// <summary>
    /// Returns a localized, translator-facing explanation for the failing <see cref="KerberosTicketStatus"/>. Falls
    /// back to a tool-oriented English message if the locale string is missing. The fallback is module-internal
    /// engineer diagnostics and is not localized.
    /// </summary>
    private static string ResolveKerberosReason(KerberosTicketStatus status)
    {
        string fallback;
        switch (status)
        {
            case KerberosTicketStatus.ClientNotInstalled:
                fallback = "kinit/klist not found on PATH";
                break;
            case KerberosTicketStatus.NoValidTicket:
                fallback = "No valid Kerberos ticket (klist -s exited non-zero)";
                break;
            default:
                fallback = "Kerberos preflight failed";
                break;
        }

        // With no localizer registered the English fallback is returned, so the failure always
        // carries a non-empty reason.
        var localizer = Result.GetLocalizer();
        if (localizer is null)
        {
            return fallback;
        }

        // The key is built from the enum name, e.g. NoValidTicket gives
        // "Errors.Connection.CNX0027.Kerberos.NoValidTicket"; renaming an enum member orphans its
        // localized string.
        var key = $"Errors.Connection.CNX0027.Kerberos.{status}";
        var localized = localizer[key];
        return localized.ResourceNotFound ? fallback : localized.Value;
    }
}
