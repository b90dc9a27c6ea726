/*
 * Verifies that the Snowflake connection, and the source-database connection where the dialect
 * supports one, exist by name in the local TOML credential store. RunAsync runs the Snowflake
 * check first and the source check second, and each appends one finding to a shared list. Both
 * follow the same path: resolve a name, Warn if there is none, list the saved credentials for that
 * database type, Warn if the name is absent, and otherwise Pass. Only the name's presence is
 * checked; no login is attempted.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

public sealed class ConnectionConfigurationDoctorCheck : IDoctorCheck
{
    public int Order => 40;

    public async Task<IReadOnlyList<DoctorFinding>> RunAsync(ProjectDoctorContext context, CancellationToken cancellationToken)
    {
        var findings = new List<DoctorFinding>();
        var creds = context.CredentialsManager;
        var metadata = context.Metadata;

        // Awaited one after the other, so the findings appear with Snowflake first and the source
        // second.
        await AddSnowflakeFindingsAsync(findings, creds, metadata, cancellationToken).ConfigureAwait(false);
        await AddSourceFindingsAsync(findings, creds, metadata, cancellationToken).ConfigureAwait(false);
        return findings;
    }

    static async Task AddSnowflakeFindingsAsync(List<DoctorFinding> findings, ITomlCredentialsManager creds, ProjectMetadata metadata, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // The name saved in the project wins. The credential manager's default Snowflake profile
        // is used only when that name is null, empty or whitespace.
        string? name = metadata.SnowflakeConnection;
        if (string.IsNullOrWhiteSpace(name))
        {
            name = await creds.GetDefaultConnectionName(DbType.Snowflake).ConfigureAwait(false);
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            findings.Add(new DoctorFinding(
                "connections.snowflake",
                DoctorSeverity.Warn,
                "No Snowflake connection name is saved for this machine.",
                "Set snowflake_connection in .scai/config/project.local.yml (scai project defaults set -c <NAME>), or configure a default Snowflake profile in your connections TOML."));
            return;
        }

        var list = await creds.ListCredentialsAsync(DbType.Snowflake).ConfigureAwait(false);
        // A name taken from project metadata can refer to a profile that was never added on this
        // machine. That case is reported as a Warn, not a Fail.
        if (!list.ContainsKey(name))
        {
            findings.Add(new DoctorFinding(
                "connections.snowflake",
                DoctorSeverity.Warn,
                $"Snowflake connection '{name}' is listed in the project but was not found on this computer.",
                "Add that connection with scai connection … or change snowflake_connection in project.yml / project.local.yml."));
            return;
        }

        findings.Add(new DoctorFinding(
            "connections.snowflake",
            DoctorSeverity.Pass,
            $"Snowflake connection '{name}' is defined locally.",
            "This only checks the name exists; use scai connection test to verify login."));
    }

    static async Task AddSourceFindingsAsync(List<DoctorFinding> findings, ITomlCredentialsManager creds, ProjectMetadata metadata, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // ToDbType returns null for dialects without saved-connection support, which turns this
        // check into an Info skip.
        var dbType = metadata.SourceDialect.ToDbType();
        if (dbType is null)
        {
            findings.Add(new DoctorFinding(
                "connections.source",
                DoctorSeverity.Info,
                "Source database connection check skipped for this language.",
                "Only Sql Server and Redshift use saved source connections in TOML."));
            return;
        }

        // Unlike the Snowflake check, the source name comes only from the credential manager's
        // default; project metadata is not read here.
        var name = await creds.GetDefaultConnectionName(dbType.Value).ConfigureAwait(false);
        if (string.IsNullOrWhiteSpace(name))
        {
            findings.Add(new DoctorFinding(
                "connections.source",
                DoctorSeverity.Warn,
                $"No default {dbType} source connection is saved on this computer.",
                "Add a source connection (scai connection --help) and set it as default, or pick one when you run extract/migrate."));
            return;
        }

        // Catches a default name that does not match any listed credential for that database type.
        var list = await creds.ListCredentialsAsync(dbType.Value).ConfigureAwait(false);
        if (!list.ContainsKey(name))
        {
            findings.Add(new DoctorFinding(
                "connections.source",
                DoctorSeverity.Warn,
                $"Default {dbType} connection '{name}' is not present in the credential store.",
                null));
            return;
        }

        findings.Add(new DoctorFinding(
            "connections.source",
            DoctorSeverity.Pass,
            $"Default {dbType} source connection '{name}' is configured.",
            null));
    }
}
