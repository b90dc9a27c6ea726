/*
 * Declares the options of the code deploy command, which Spectre.Console.Cli fills from the
 * command line using the CommandOption attribute on each property. The Description texts feed the
 * command's help output. For most options, the DefaultValue attribute and the property initializer
 * both give the same default. The class inherits Snowflake connection settings and implements
 * credential-override, source-connection and driver-path interfaces, so code written against those
 * interfaces can read the same parsed values. Several descriptions record how options interact:
 * retry with continue-on-error, database with database bindings, and where with
 * include-dependencies.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// The attribute keeps this declaration-only class out of code coverage measurement.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeDeployCommandSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings, ISourceConnectionSettings, IDriverPathSettings
{
    /// <summary>
    /// Overriding the inherited Connection property lets this command give it its own short flag
    /// and help text. A null value leaves the choice of connection to the default named in the
    /// description.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description(
        "The name of the Snowflake connection to use. Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// The description ties this option to the source target. Null means the project's default
    /// source connection is used.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source database connection to use with -t source. Uses the project default if not specified.")]
    public string? SourceConnection { get; set; }

    /// <summary>
    /// TargetDatabase is also exposed as the Database member of
    /// ISnowflakeCredentialOverrideSettings, through the explicit implementation at the end of the
    /// class.
    /// </summary>
    [CommandOption("-d|--database")]
    [Description("Target database name for deployment. Also sets the connection database if not already configured. Uses converted database name if not specified. With --database-bindings it only defaults AIM_DB; each package is created in the database its own binding names.")]
    public string? TargetDatabase { get; set; }

    /// <summary>
    /// Both the DefaultValue attribute and the initializer set Snowflake, so omitting -t selects
    /// the Snowflake target.
    /// </summary>
    [CommandOption("-t|--target <TARGET>")]
    [Description("Deployment target: 'snowflake' (default) deploys the converted DDL to Snowflake; 'source' (Dev preview) deploys the captured Source DDL to a database of the project's source dialect.")]
    [DefaultValue(DeployTarget.Snowflake)]
    public DeployTarget Target { get; set; } = DeployTarget.Snowflake;

    [CommandOption("--replace")]
    [Description("(Dev preview) With -t source, drops each object in the target before recreating it. Useful for re-running an iterative fix loop against the same sandbox database.")]
    [DefaultValue(false)]
    public bool Replace { get; set; } = false;

    /// <summary>
    /// The default false keeps deployed task graphs suspended until the user opts in.
    /// </summary>
    [CommandOption("--activate")]
    [Description("After a successful deploy, resume the deployed ETL task graph(s) children-before-root. Off by default: tasks deploy SUSPENDED, so the project does not run until you opt in (here or manually).")]
    [DefaultValue(false)]
    public bool Activate { get; set; } = false;

    [CommandOption("--skip-dynamic-sql-check")]
    [Description("Skip the dynamic SQL compile check. By default, after deploying to Snowflake, every EXECUTE IMMEDIATE in the deployed procedures is compiled with EXPLAIN (sample values in place of variables; no data is read or written) and reported as passed, failed or not checked. A failure is a warning and never changes the exit code.")]
    [DefaultValue(false)]
    public bool SkipDynamicSqlCheck { get; set; } = false;

    [CommandOption("--skip-registry-update")]
    [Description("Deploy without recording it in the code unit registry: the objects' cloudStatus.deployment (status, deployedTo) and target.database keep their previous values. Use it for a throwaway deploy, such as into a sandbox catalog through --database-bindings, so that 'scai test validate' keeps running the objects where they were last deployed.")]
    [DefaultValue(false)]
    public bool SkipRegistryUpdate { get; set; } = false;

    [CommandOption("--etl-cross-package-placeholders")]
    [Description("Deploy an ETL package whose task graph is linked to other ETL packages (Execute Package) on its own, in any order: before it deploys, the tasks of the project's other packages that its graph waits for and the target does not have are created as placeholders, never replacing a task that exists, and those packages' own deploys replace them. A package that still waits for a task the target does not have is not deployed and fails with DEP0041, naming the task and its package. Without it, placeholders are created only for the packages of this deploy.")]
    [DefaultValue(false)]
    public bool EtlCrossPackagePlaceholders { get; set; } = false;

    /// <summary>
    /// This flag skips the selection prompt and selects every successfully converted object.
    /// </summary>
    [CommandOption("-a|--all")]
    [Description("Deploy all successfully converted objects without selection prompt.")]
    [DefaultValue(false)]
    public bool DeployAll { get; set; } = false;

    /// <summary>
    /// The property is nullable so that a missing option can be told apart from a given one. When
    /// it is null, the described default applies. For example, with 8 processors and a batch of 3
    /// it becomes min(10, 8, 3) = 3, or 1 on a password connection.
    /// </summary>
    [CommandOption("-p|--parallelism <N>")]
    [Description(
        "Maximum concurrent deploy operations within the same rank layer (1-10). Runs within a default Snowflake pool connections size of 10; some auth methods (e.g. SSO, key-pair) are not pooled and open a session per operation. Defaults to min(10, processor count, batch size), or 1 for a password (MFA) connection, so the deploy reuses one session and prompts for MFA once.")]
    public int? Parallelism { get; set; }

    [CommandOption("-h|--help")]
    [Description("Display the options available for deploy command")]
    public bool ShowHelp { get; set; }

    /// <summary>
    /// A null value means no filter is applied. IncludeDependencies only has an effect when this
    /// option is set.
    /// </summary>
    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause to filter objects to deploy. Run 'scai code where' for syntax reference. A unit it names by id (id = '...' or id IN (...)) deploys even when out of scope; with --json, units it selects but deploy leaves out are listed under skippedObjects with the reason.")]
    public string? WhereClause { get; set; }

    /// <summary>
    /// Warehouse, Schema and Role are per-run overrides that take precedence over the values stored
    /// for the Snowflake connection.
    /// </summary>
    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description(
        "Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--schema <SCHEMA>")]
    [Description("Schema to use. Overrides the value specified for the Snowflake connection.")]
    public string? Schema { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description(
        "Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// There is no DefaultValue attribute here, so the bool default of false applies.
    /// </summary>
    [CommandOption("--include-dependencies")]
    [Description("When used with --where, also deploy the dependencies of the filtered code units. Has no effect without --where, since all code units are already included.")]
    public bool IncludeDependencies { get; set; }

    /// <summary>
    /// This path comes in through IDriverPathSettings, for source dialects whose driver is not
    /// already cached.
    /// </summary>
    [CommandOption("--driver-path <DRIVER_PATH>")]
    [Description("Path to the source database driver (.dll or .nupkg). Required for Oracle and Teradata if not previously cached.")]
    public string? DriverPath { get; set; }

    /// <summary>
    /// The value can be either a file path or a name looked up in the local project config. When
    /// -d/--database is also given, it narrows to defaulting AIM_DB only.
    /// </summary>
    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description("Path to a database-bindings.yaml-shaped file, or a name listed under database_bindings in .scai/config/project.local.yml. Substitutes each database-name token in the deployed SQL for the real value on this run. May be combined with -d/--database, which then only defaults AIM_DB.")]
    public string? DatabaseBindingsPath { get; set; }

    /// <summary>
    /// The value counts attempts, not retries. The default of 1 means a single try, and a value of
    /// 3 allows up to three attempts per object.
    /// </summary>
    [CommandOption("-r|--retry")]
    [Description("Number of attempts per object (default 1, no retry). Above 1, objects that still fail are tried again after every rank layer has deployed, until a round deploys nothing more. That later pass needs --continue-on-error (the default); without it, failed objects are only retried within their own rank layer.")]
    [DefaultValue(1)]
    public int RetryAttempts { get; set; } = 1;

    /// <summary>
    /// The default of true is what enables the cross-layer retry pass that RetryAttempts describes.
    /// </summary>
    [CommandOption("--continue-on-error")]
    [Description(
        "Continue deploying remaining objects even if some fail. Required for -r/--retry to try failed objects again after every rank layer has deployed.")]
    [DefaultValue(true)]
    public bool ContinueOnError { get; set; } = true;

    /// <summary>
    /// Explicit interface implementation maps the interface's Database onto TargetDatabase. Callers
    /// that use the interface therefore see the -d value, while the class itself shows no public
    /// Database member.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Database => TargetDatabase;
}
