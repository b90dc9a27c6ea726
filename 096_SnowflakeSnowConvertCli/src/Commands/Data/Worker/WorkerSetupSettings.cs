/*
 * Holds the command-line options for setting up a Data Exchange Worker service: compute pool,
 * Snowflake and source connections, image, service name, and the egress choices (derived objects,
 * existing objects, or a Data Connectivity Proxy). Validate checks the rules between options
 * before running the base validation. The first rule that fails returns its error, so the order of
 * the checks decides which message the user sees.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

/// <summary>
/// Settings for the worker setup command
/// </summary>
[ExcludeFromCodeCoverage]
public class WorkerSetupSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings, ISourceConnectionSettings
{
    /// <summary>
    /// Marked required for the parser; no blank-value check happens in this class.
    /// </summary>
    [CommandOption("-p|--compute-pool")]
    [Description("Name of the compute pool on which the Data Exchange Worker service will run.")]
    public required string ComputePool { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    [CommandOption("--custom-image")]
    [Description("Custom container image path to use instead of auto-resolving the latest. Format: /db/schema/repo/image_name:tag")]
    public string? CustomImage { get; set; }

    [CommandOption("--resume-compute-pool")]
    [Description("Resume the compute pool before setting up the service if it is suspended. Without this, a suspended pool fails setup with guidance to re-run with this flag.")]
    [DefaultValue(false)]
    public bool ResumeComputePool { get; set; }

    /// <summary>
    /// Left null to fall back to the default source connection.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source database connection to use (managed via 'scai connection'; run 'scai connection -h'). Uses default source connection if not specified.")]
    public string? SourceConnection { get; set; }

    /// <summary>
    /// Cannot be combined with --dcp, and it is required whenever --external-access-integration or
    /// --source-secret is given.
    /// </summary>
    [CommandOption("--skip-egress")]
    [Description("Skip provisioning the SECRET, NETWORK RULE, and EXTERNAL ACCESS INTEGRATION; the objects must already exist. Default names: secret SNOWCONVERT_AI.PUBLIC.<SOURCE>_SECRET (TYPE = PASSWORD, USERNAME/PASSWORD of the source login), network rule SNOWCONVERT_AI.PUBLIC.<SOURCE>_EGRESS_RULE, integration SCAI_EAI_<SOURCE>_SNOWCONVERT_AI; a custom --service-name prefixes <SOURCE> with <SERVICE>_. Use --external-access-integration and --source-secret to name your own.")]
    public bool SkipEgress { get; set; }

    /// <summary>
    /// Checked in Validate: it must be a valid proxy name and must not be combined with
    /// --skip-egress.
    /// </summary>
    [CommandOption("--dcp <PROXY_NAME>")]
    [Description("Reach the source through the named Data Connectivity Proxy tunnel, creating or reusing that proxy. Mutually exclusive with --skip-egress.")]
    public string? Dcp { get; set; }

    /// <summary>
    /// Only allowed with --skip-egress, and the name must pass IsValidExistingEaiName.
    /// </summary>
    [CommandOption("--external-access-integration <NAME>")]
    [Description("With --skip-egress, an existing EXTERNAL ACCESS INTEGRATION to attach to the worker instead of the derived SCAI_EAI_... name. It must allow egress to the source host:port and the driver download hosts, and list the source secret in ALLOWED_AUTHENTICATION_SECRETS. Unquoted identifier.")]
    public string? ExternalAccessIntegration { get; set; }

    /// <summary>
    /// Only allowed with --skip-egress, and the value must pass IsValidExistingSecretFqn as a
    /// three-part name.
    /// </summary>
    [CommandOption("--source-secret <SECRET_FQN>")]
    [Description("With --skip-egress, an existing source secret to mount instead of the derived <SOURCE>_SECRET, as DATABASE.SCHEMA.NAME. It must be TYPE = PASSWORD with the source login's USERNAME and PASSWORD, readable by the setup role. Unquoted identifiers.")]
    public string? SourceSecret { get; set; }

    [CommandOption("--driver-stage <STAGE>")]
    [Description("SQL Server and Azure Synapse: a stage (@db.schema.stage) with the Debian 13 msodbcsql18 .deb (and mssql-tools18 for SQL Server BCP) for the worker's architecture. The worker mounts it at /opt/drivers and installs the driver from it when packages.microsoft.com is unreachable. The role needs READ on the stage. On Azure the stage must use ENCRYPTION = (TYPE = 'SNOWFLAKE_SSE'); Google Cloud accounts cannot mount stages.")]
    public string? DriverStage { get; set; }

    /// <summary>
    /// Allows an optional @, one to three identifiers joined by dots, each starting with a letter
    /// or underscore and then letters, digits, _ or $, and an optional / path. For example
    /// "db.sch.drivers/odbc" matches, while "a.b.c.d" (four parts) and "1db.s" (leading digit) do
    /// not.
    /// </summary>
    private static readonly Regex DriverStageName = new(
        @"^@?[A-Za-z_][A-Za-z0-9_$]*(\.[A-Za-z_][A-Za-z0-9_$]*){0,2}(/[A-Za-z0-9_./-]*)?$",
        RegexOptions.CultureInvariant);

    public string? DriverStageReference =>
        string.IsNullOrWhiteSpace(DriverStage) ? null :
        DriverStage.StartsWith('@') ? DriverStage : "@" + DriverStage;

    /// <summary>
    /// Wildcards such as "team-*" select groups of affinities.
    /// </summary>
    [CommandOption("--affinity")]
    [Description("Affinity group the worker processes workflows for. Only workflows with a matching affinity are picked up. Supports wildcards (e.g. 'team-*').")]
    public string? Affinity { get; set; }

    [CommandOption("--service-name <SERVICE_NAME>")]
    [Description("Name of the Data Exchange Worker SPCS service to act on, so multiple workers can coexist in one account. Sanitized to a safe SQL identifier and uppercased. Defaults to DATA_EXCHANGE_WORKER_SERVICE.")]
    public string? ServiceName { get; set; }

    [CommandOption("-y|--yes")]
    [Description("Skip the confirmation prompt.")]
    [DefaultValue(false)]
    public bool Yes { get; set; }

    /// <summary>
    /// Constant nulls, so this command offers no schema or database override.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;

    /// <summary>
    /// Returns the first error found, in the order below; base validation runs only when every
    /// check here passes.
    /// </summary>
    public override ValidationResult Validate()
    {
        // Checked before the proxy name, so an invalid --dcp given together with --skip-egress
        // reports the conflict, not the name.
        if (!string.IsNullOrWhiteSpace(Dcp) && SkipEgress)
        {
            return ValidationResult.Error(
                "--dcp and --skip-egress are mutually exclusive. " +
                "Create the proxy objects yourself and keep --skip-egress, or let --dcp provision them.");
        }

        if (!string.IsNullOrWhiteSpace(Dcp) && !SnowflakeSourceAccessSetup.IsValidDcpProxyName(Dcp))
        {
            return ValidationResult.Error(
                $"--dcp '{Dcp}' is not a valid proxy name. " +
                "Use an unquoted Snowflake identifier: a letter or underscore, then letters, digits, underscores or $.");
        }

        // Naming an existing object implies --skip-egress: no flag means setup creates the object under its derived
        // name, which silently ignoring --source-secret or --external-access-integration would hide.
        var existingObjectOptions = new[]
        {
            (Flag: "--external-access-integration", Value: ExternalAccessIntegration),
            (Flag: "--source-secret", Value: SourceSecret),
        };

        // Any non-null value counts, even an empty string, because this check uses a null test
        // rather than IsNullOrWhiteSpace.
        foreach (var (flag, value) in existingObjectOptions)
        {
            if (value is not null && !SkipEgress)
            {
                return ValidationResult.Error(
                    $"{flag} names an existing object, so it needs {"--skip-egress"}. " +
                    $"Without {"--skip-egress"}, setup creates the objects under the derived names.");
            }
        }

        // The name format is checked only after the --skip-egress rule has passed.
        if (ExternalAccessIntegration is not null &&
            !SnowflakeSourceAccessSetup.IsValidExistingEaiName(ExternalAccessIntegration))
        {
            return ValidationResult.Error(
                $"--external-access-integration '{ExternalAccessIntegration}' is not a valid integration name. " +
                "Use an unquoted Snowflake identifier: a letter or underscore, then letters, digits, underscores or $.");
        }

        // The value must be DATABASE.SCHEMA.NAME; for example "db.sch" with only two parts is
        // rejected here.
        if (SourceSecret is not null && !SnowflakeSourceAccessSetup.IsValidExistingSecretFqn(SourceSecret))
        {
            return ValidationResult.Error(
                $"--source-secret '{SourceSecret}' is not a valid secret name. " +
                "Use DATABASE.SCHEMA.NAME, each part an unquoted Snowflake identifier.");
        }

        // A blank value skips this check, and DriverStageReference then gives null.
        if (!string.IsNullOrWhiteSpace(DriverStage) && !DriverStageName.IsMatch(DriverStage))
        {
            return ValidationResult.Error(
                $"--driver-stage '{DriverStage}' is not a stage name. " +
                "Use @db.schema.stage (optionally with a /path), with unquoted identifiers.");
        }

        // Base validation runs last, so its errors show only after every worker option rule has
        // passed.
        return base.Validate();
    }
}
