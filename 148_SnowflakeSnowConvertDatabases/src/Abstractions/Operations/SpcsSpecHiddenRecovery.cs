namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Recovery guidance when a worker service's spec is hidden from a non-owning viewer (contract doc
/// §5.3, §8.3): its tier-2 <c>DESCRIBE SERVICE</c> returns SQL <c>003001</c> / <c>ACCESS_DENIED</c>
/// — Snowflake's spec-access denial. The worker does NOT launch under your isolation role; it runs as
/// the role whose identity owns it (SHOW's <c>owner</c> column) under a UUID service name, so you
/// cannot DESCRIBE it, ALTER it, or DROP it (the DROP skip is intended: dropping a service you can
/// only SHOW would orphan the warehouse).
/// <para>
/// <b>Recovery is a HUMAN ACTION, never a flag:</b> an admin grants your role the owning role
/// (<c>GRANT ROLE … TO ROLE …</c>), OR the owner drops the service and the worker is recreated under
/// <i>your</i> role at this CLI's version. The one-off escape from the shared service is
/// <c>--local</c> at the worker's start verb — operator-mediated, not automatic. Status exit 7;
/// start aborts (14-03b / 14-04 own the runtime behavior; this is only the wording).
/// </para></summary>
public static class SpcsSpecHiddenRecovery
{
    /// <param name="owner">The SHOW owner column (unquoted, as SHOW emits — internal roles appear quoted).
    /// Null when unknown.</param>
    public static string Steps(string? owner) =>
        $"To upgrade it, ask an admin to grant your role the owning role (GRANT ROLE "
        + $"{(owner == null ? "<owner role>" : WriteRoleName(owner))} TO ROLE <your role>), or ask the owner to DROP "
        + "SERVICE, then recreate it under your role at this CLI's version with 'scai data orchestrator setup' "
        + "(or 'scai data worker setup' for a worker). To work without the shared service, start it on this machine "
        + "with --local.";

    /// <summary>
    /// Doubles any embedded quote and wraps the whole name in quotes, so a role name is always
    /// emitted as a quoted identifier. For example, ab"c becomes "ab""c". A name SHOW already
    /// printed with quotes is kept as it is, since it is already one quoted identifier.
    /// </summary>
    private static string WriteRoleName(string storedName) =>
        storedName.Length >= 2 && storedName.StartsWith('"') && storedName.EndsWith('"')
            ? storedName
            : "\"" + storedName.Replace("\"", "\"\"") + "\"";
}
