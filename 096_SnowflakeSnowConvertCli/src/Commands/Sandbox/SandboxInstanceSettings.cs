namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;
using Services.Sandbox;

/// <summary>
/// Connection overrides accepted by account-connected sandbox commands.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class SandboxInstanceSettingsBase
    : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    /// <inheritdoc />
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>Gets or sets warehouse to use.</summary>
    /// <example>SF_WH</example>
    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    /// <summary>Gets or sets role to use.</summary>
    /// <example>SF_ROLE</example>
    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// Schema and database overrides are always null here, so the sandbox commands never change the
    /// connection's own schema or database through the credential override path, even for
    /// subclasses that declare --database and --schema options of their own.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;

    /// <summary>
    /// Subclasses' Database properties serve only to locate the service; this explicit member keeps
    /// them from reaching the Snowflake credentials.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}

/// <summary>
/// Options for <c>scai sandbox catalog</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxCatalogSettings : SandboxInstanceSettingsBase;

/// <summary>
/// Options for <c>scai sandbox create</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstanceCreateSettings : SandboxInstanceSettingsBase
{
    /// <summary>Gets or sets catalog base to create from.</summary>
    /// <example>base</example>
    [CommandOption("--base <NAME>")]
    [Description("Catalog base to create from. Run 'scai sandbox catalog' for names.")]
    public string? Base { get; set; }

    /// <summary>Gets or sets the playground type to create.</summary>
    /// <example>oracle</example>
    [CommandOption("--type <TYPE>")]
    [Description("Playground type: windows-ssis (Windows SQL Server + SSIS VM, default), oracle (Oracle Free Linux container), or linux (any Linux database image, for example a migrations-sandbox-envs platform).")]
    public string? Type { get; set; }

    /// <summary>Gets or sets the local platform directory, linux only.</summary>
    /// <example>migrations-sandbox-envs/platforms/firebird</example>
    [CommandOption("--recipe <PATH>")]
    [Description("linux only. Local platform directory; port, volume, and environment come from its docker-compose.yml. Variables named *PASSWORD* are read from the instance secret.")]
    public string? Recipe { get; set; }

    /// <summary>Gets or sets the exposed container port, linux only.</summary>
    /// <example>5433</example>
    [CommandOption("--port <PORT>")]
    [Description("linux only. Container port to expose privately. Overrides the recipe.")]
    public int? Port { get; set; }

    /// <summary>Gets or sets the block volume mount path, linux only.</summary>
    /// <example>/var/lib/firebird/data</example>
    [CommandOption("--volume <PATH>")]
    [Description("linux only. Mount path of the block volume. Overrides the recipe.")]
    public string? Volume { get; set; }

    /// <summary>Gets or sets extra container environment, linux only.</summary>
    /// <example>FIREBIRD_DATABASE=scai.fdb</example>
    [CommandOption("--env <KEY=VALUE>")]
    [Description("linux only. Extra container environment, repeatable. Values named *PASSWORD* are refused; they come from the secret.")]
    public string[]? Env { get; set; }

    /// <summary>Gets or sets service name.</summary>
    /// <example>SCAI_AM33</example>
    [CommandOption("--name <NAME>")]
    [Description("Service name (unquoted identifier). Secrets and, for windows-ssis, the bridge, stage and job table are named after it.")]
    public string? Name { get; set; }

    /// <summary>Gets or sets compute pool for the services.</summary>
    /// <example>SCAI_SANDBOX_POOL</example>
    [CommandOption("--compute-pool <POOL>")]
    [Description("Compute pool for the services. Created when missing.")]
    public string? ComputePool { get; set; }

    /// <summary>Gets or sets image already in the account.</summary>
    /// <example>aim_dev.sma.scai_images/sandbox:v1</example>
    [CommandOption("--image <IMAGE>")]
    [Description("Image already in the account: /db/schema/repo/name:<tag>. Required unless --base resolves one.")]
    public string? Image { get; set; }

    /// <summary>Gets or sets snapshot used to create the volume.</summary>
    /// <example>BASE__202605190327</example>
    [CommandOption("--from-snapshot <SNAPSHOT>")]
    [Description("Create a new block volume initialized from this Snowflake snapshot.")]
    public string? FromSnapshot { get; set; }

    /// <summary>Gets or sets bridge image already in the account.</summary>
    /// <example>aim_dev.sma.scai_images/aim-sandbox-bridge:v1</example>
    [CommandOption("--bridge-image <IMAGE>")]
    [Description("windows-ssis only. Private bridge image already in the account: /db/schema/repo/aim-sandbox-bridge:<tag>.")]
    public string? BridgeImage { get; set; }

    /// <summary>Gets or sets database for services and secrets.</summary>
    /// <example>AIM_DEV</example>
    [CommandOption("--database <DATABASE>")]
    [Description("Database for the services and secrets. Defaults to the image repository's database.")]
    public string? Database { get; set; }

    /// <summary>Gets or sets schema for services and secrets.</summary>
    /// <example>SMA</example>
    [CommandOption("--schema <SCHEMA>")]
    [Description("Schema for the services and secrets. Defaults to the image repository's schema.")]
    public string? Schema { get; set; }

    /// <summary>Gets or sets instance family used only when creating the pool.</summary>
    /// <example>CPU_X64_M</example>
    [CommandOption("--instance-family <FAMILY>")]
    [Description("Compute pool instance family when the pool is created. Default CPU_X64_M (windows-ssis) or CPU_X64_S (oracle, linux).")]
    public string? InstanceFamily { get; set; }

    /// <summary>
    /// Gets or sets how many nodes the pool may grow to when scai creates it.
    /// </summary>
    /// <example>4</example>
    [CommandOption("--max-nodes <COUNT>")]
    [Description("Compute pool MAX_NODES when the pool is created (1-10). Default 4. Two instances fit one pool at 2.")]
    public int? MaxNodes { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the compute pool stays running
    /// after its services pause.
    /// </summary>
    /// <example>true</example>
    [CommandOption("--keep-pool-resumed")]
    [Description("Keep the compute pool running after pause, so the next start skips the node wait. Costs credits while the node lives.")]
    [DefaultValue(false)]
    public bool KeepPoolResumed { get; set; }

    /// <summary>Gets or sets external access integration.</summary>
    /// <example>INT</example>
    [CommandOption("--external-access-integration <EAI>")]
    [Description("External access integration for Windows guest egress. Omitted when not set.")]
    public string? ExternalAccessIntegration { get; set; }

    /// <summary>Gets or sets the bridge job-table warehouse.</summary>
    /// <example>COMPUTE_WH</example>
    [CommandOption("--bridge-warehouse <WAREHOUSE>")]
    [Description("Warehouse the bridge uses for its job table. Defaults to the connection's current warehouse.")]
    public string? BridgeWarehouse { get; set; }

    /// <summary>Gets or sets environment variable containing the database password.</summary>
    /// <example>SCAI_TEST_WIN_SANDBOX_PASSWORD</example>
    [CommandOption("--sql-password-env <ENV_VAR>")]
    [Description("Read the guest SQL login password (windows-ssis), the Oracle SYSTEM password (oracle), or the database password (linux) from this environment variable. Generated when omitted.")]
    public string? SqlPasswordEnv { get; set; }

    /// <summary>Gets or sets environment variable containing the proxy token.</summary>
    /// <example>PROXY_TOKEN</example>
    [CommandOption("--proxy-token-env <ENV_VAR>")]
    [Description("Read the SSIS proxy token from this environment variable. Generated when omitted.")]
    public string? ProxyTokenEnv { get; set; }

    /// <summary>Gets or sets the instance whose secret supplies the proxy token.</summary>
    /// <example>QA6</example>
    [CommandOption("--proxy-token-from <INSTANCE>")]
    [Description("--from-snapshot only. Read the proxy token from this instance's secret, the one the cloned disk already carries.")]
    public string? ProxyTokenFrom { get; set; }

    /// <summary>Gets or sets a value indicating whether the hidden QA6 option is set.</summary>
    /// <example>true</example>
    [CommandOption("--qa6", IsHidden = true)]
    [DefaultValue(false)]
    public bool Qa6 { get; set; }
}

/// <summary>
/// Options for <c>scai sandbox list</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstanceListSettings : SandboxInstanceSettingsBase
{
    /// <summary>Gets or sets service to read.</summary>
    /// <example>SCAI_AM33</example>
    [CommandOption("--name <NAME>")]
    [Description("Only this service (NAME or DB.SCHEMA.NAME), whether or not scai created it.")]
    public string? Name { get; set; }

    /// <summary>
    /// Gets or sets the compute pool to read.
    /// </summary>
    /// <example>SCAI_SANDBOX_POOL</example>
    [CommandOption("--compute-pool <POOL>")]
    [Description("Only services in this compute pool, whether or not scai created them.")]
    public string? ComputePool { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether every service the role can see
    /// is returned rather than only the ones scai created.
    /// </summary>
    /// <example>true</example>
    [CommandOption("--all")]
    [Description("Include every service the role can see, not only the ones scai created.")]
    [DefaultValue(false)]
    public bool All { get; set; }
}

/// <summary>
/// Service identification shared by concrete sandbox instance operations.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class SandboxInstanceTargetSettings : SandboxInstanceSettingsBase
{
    /// <summary>Gets or sets Windows service name.</summary>
    /// <example>DB.SCHEMA.SCAI_AM33</example>
    [CommandOption("--name <NAME>")]
    [Description("Windows service name: DB.SCHEMA.NAME, or NAME with --database and --schema.")]
    public string? Name { get; set; }

    /// <summary>Gets or sets service database.</summary>
    /// <example>AIM_DEV</example>
    [CommandOption("--database <DATABASE>")]
    [Description("Database of the service when --name is not fully qualified.")]
    public string? Database { get; set; }

    /// <summary>Gets or sets service schema.</summary>
    /// <example>SMA</example>
    [CommandOption("--schema <SCHEMA>")]
    [Description("Schema of the service when --name is not fully qualified.")]
    public string? Schema { get; set; }
}

/// <summary>
/// Options for <c>scai sandbox pause</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstancePauseSettings : SandboxInstanceTargetSettings;

/// <summary>
/// Options for <c>scai sandbox delete</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstanceDeleteSettings : SandboxInstanceTargetSettings;

/// <summary>
/// Options for <c>scai sandbox snapshot</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstanceSnapshotSettings : SandboxInstanceTargetSettings
{
    /// <summary>Gets or sets snapshot name to create.</summary>
    /// <example>QA6_00</example>
    [CommandOption("--as <NAME>")]
    [Description("Snapshot name to create.")]
    public string? As { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether createSnapshot should leave the service suspended.
    /// </summary>
    [CommandOption("--keep-suspended")]
    [Description("Leave the source service suspended after creating its snapshot.")]
    [DefaultValue(false)]
    public bool KeepSuspended { get; set; }

    /// <summary>Gets or sets a value indicating whether snapshots should be listed.</summary>
    [CommandOption("--list")]
    [Description("List snapshots in the target schema.")]
    [DefaultValue(false)]
    public bool List { get; set; }

    /// <summary>Gets or sets snapshot name to drop if it exists.</summary>
    /// <example>QA6_00</example>
    [CommandOption("--drop <SNAPSHOT>")]
    [Description("Drop this snapshot if it exists.")]
    public string? Drop { get; set; }
}

/// <summary>
/// Options for <c>scai sandbox query</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstanceQuerySettings : SandboxInstanceTargetSettings
{
    /// <summary>Gets or sets one statement to run through the bridge.</summary>
    /// <example>select top 1 name from sys.tables</example>
    [CommandOption("--sql <SQL>")]
    [Description("One statement to run through the in-account bridge.")]
    public string? Sql { get; set; }

    /// <summary>Gets or sets the catalog engine.</summary>
    /// <example>base</example>
    [CommandOption("--base <NAME>")]
    [Description("Catalog base when the service comment does not name an engine.")]
    public string? Base { get; set; }
}

/// <summary>
/// Options for <c>scai sandbox package</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstancePackageSettings : SandboxInstanceTargetSettings
{
    /// <summary>Gets or sets the package file to run on the sandbox.</summary>
    /// <example>./out/LoadCustomers.dtsx</example>
    [CommandOption("--package <FILE>")]
    [Description("Package file to run on the sandbox.")]
    public string? Package { get; set; }

    /// <summary>Gets or sets the input files sent with the package.</summary>
    /// <example>./data/customers.csv</example>
    [CommandOption("--file <PATH>")]
    [Description("Input file sent with the package. Repeat for more files.")]
    public string[]? Files { get; set; }

    /// <summary>
    /// Gets or sets the file name the package is written under on the sandbox.
    /// </summary>
    /// <example>LoadCustomers.dtsx</example>
    [CommandOption("--package-name <NAME>")]
    [Description("File name the package is written under on the sandbox (default: the --package file name).")]
    public string? PackageName { get; set; }

    /// <summary>
    /// Gets or sets JSON object of parameter overrides, name to string value.
    /// </summary>
    /// <example>{"SERVER_NAME":".\\SQLEXPRESS"}</example>
    [CommandOption("--parameters <JSON>")]
    [Description("JSON object of parameter overrides, name to string value.")]
    public string? Parameters { get; set; }

    /// <summary>
    /// Gets or sets JSON object of connection overrides.
    /// </summary>
    /// <example>{"SRC":"data source=sqlexpress;integrated security=true"}</example>
    [CommandOption("--connections <JSON>")]
    [Description("JSON object of connection overrides, connection manager name to connection string.")]
    public string? Connections { get; set; }

    /// <summary>Gets or sets the catalog engine.</summary>
    /// <example>base</example>
    [CommandOption("--base <NAME>")]
    [Description("Catalog base when the service comment does not name an engine.")]
    public string? Base { get; set; }
}

/// <summary>
/// Options for <c>scai sandbox probe</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxInstanceProbeSettings : SandboxInstanceTargetSettings
{
    /// <summary>Gets or sets the catalog engine.</summary>
    /// <example>base</example>
    [CommandOption("--base <NAME>")]
    [Description("Catalog base when the service comment does not name an engine.")]
    public string? Base { get; set; }
}
