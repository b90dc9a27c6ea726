namespace Snowflake.SnowConvert.Cli.Infrastructure.Platform;

/// <summary>
/// Status of the Kerberos ticket on the current host. Used by callers who want to
/// distinguish "KFW installed but user has not run kinit" from a generic failure.
/// </summary>
public enum KerberosTicketStatus
{
    /// <summary>
    /// Kerberos ticket exists for the current default principal (user).
    /// </summary>
    Valid,

    /// <summary>
    /// Kerberos client tooling (KFW on Windows) is not installed.
    /// </summary>
    ClientNotInstalled,

    /// <summary>
    /// Kerberos client tooling is installed but there is no valid ticket for the current user (run kinit).
    /// </summary>
    NoValidTicket
}

/// <summary>
/// Inspects the current Kerberos ticket cache without dialing the Snowflake backend.
/// </summary>
public interface IKerberosTicketChecker
{
    /// <summary>
    /// Status of the Kerberos ticket on this host for the current default principal (user).
    /// Reads the minimum state needed to decide whether a Snowflake Kerberos connection can proceed.
    /// Returns <see cref="KerberosTicketStatus.Valid"/> when a ticket exists,
    /// <see cref="KerberosTicketStatus.ClientNotInstalled"/> when Kerberos tooling is missing,
    /// and <see cref="KerberosTicketStatus.NoValidTicket"/> otherwise.
    /// Performs no network I/O. Never throws; every failure mode is mapped to one of the three statuses.
    /// </summary>
    KerberosTicketStatus Check();
}
