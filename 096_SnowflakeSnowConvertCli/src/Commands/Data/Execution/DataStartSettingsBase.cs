/*
 * Command-line settings shared by the data start commands, bound by Spectre.Console.Cli from the
 * CommandOption attributes on each property. They extend the Snowflake connection settings and
 * implement the credential-override interface with fixed null values. Concrete commands must
 * supply ConfigPath, and the options marked hidden stay out of help output.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands.Settings;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Execution;

/// <summary>
/// Abstract, so only derived command settings are ever bound; each must implement ConfigPath.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class DataStartSettingsBase : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    /// <summary>
    /// No option attribute is declared here, so each subclass chooses how the config path is bound.
    /// </summary>
    public abstract string ConfigPath { get; set; }

    /// <summary>
    /// Overrides the base Connection only to attach the -c/--connection option; when omitted the
    /// value stays null.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description(
        "Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description(
        "Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description(
        "Role to use. Overrides the value specified for the Snowflake connection.")]
    public string Role { get; set; }

    /// <summary>
    /// The only option typed as nullable; Warehouse and Role also stay null when their options are
    /// not passed.
    /// </summary>
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description(
        "Source database dialect (e.g. sqlserver, redshift, teradata). Must agree with the project dialect. Used for platform-specific migration rules when the YAML does not set sourcePlatform.")]
    public string? SourceLanguage { get; set; }

    /// <summary>
    /// Like the other flags below, this defaults to false, so its behaviour applies only when the
    /// switch is present.
    /// </summary>
    [CommandOption("--no-auto-config")]
    [Description("Disable auto-generating a default config file when one is missing. Use in CI to preserve strict behavior.")]
    [DefaultValue(false)]
    public bool NoAutoConfig { get; set; }

    [CommandOption("--preflight", IsHidden = true)]
    [Description("Run a preflight instead of the full migration/validation: execute one partition per table in a transient schema, then exit. The real target is never written to.")]
    [DefaultValue(false)]
    public bool Preflight { get; set; }

    /// <summary>
    /// Nothing in this class links this flag to Preflight; it binds independently.
    /// </summary>
    [CommandOption("--keep-preflight-schema", IsHidden = true)]
    [Description("When used with --preflight, keep the transient schema after the run for manual inspection instead of dropping it.")]
    [DefaultValue(false)]
    public bool KeepSchema { get; set; }

    [CommandOption("--direct", IsHidden = true)]
    [Description("Run data migration or validation entirely in a single process with a local task queue (lower overhead). Best for small tables that fit a quick migration/validation without partitioning — does not scale to large tables. Not resumable if scai stops mid-run.")]
    [DefaultValue(false)]
    public bool Direct { get; set; }

    [CommandOption("--skip-reports", IsHidden = true)]
    [Description("Do not write the per-run CSV reports under reports/ when the workflow finishes, and skip the result-detail queries that only feed them. The command's status output is unchanged; 'scai data migrate status' / 'scai data validate status' still writes the reports on demand.")]
    [DefaultValue(false)]
    public bool SkipReports { get; set; }

    // `scai data start` never resolves Snowflake credentials (its SnowflakePolicy is None),
    // so neither override has any effect here; they exist only to satisfy the interface.
    string ISnowflakeCredentialOverrideSettings.Schema => null;

    /// <summary>
    /// Returns null for the same reason as Schema above.
    /// </summary>
    string ISnowflakeCredentialOverrideSettings.Database => null;
}
