/*
 * Tag names attached to this plugin's telemetry. Consumers see the camelCase string values, not
 * the constant names, so changing a value changes what they receive.
 */
namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Tag dimensions for the telemetry of this plugin.
/// </summary>
public static class TelemetryTags
{
    /// <summary>
    /// Job type, migration project id and job id together identify which run an event belongs to.
    /// </summary>
    public const string JobType = "jobType";
    public const string MigrationProjectId = "migrationProjectId";
    public const string JobId = "jobId";
    public const string DatabaseType = "databaseType";
    public const string Platform = "platform";
    public const string ProjectType = "projectType";
    public const string SnowflakeAccountId = "snowflakeAccountId";
    public const string SnowflakeUser = "snowflakeUser";
    public const string AppCaller = "appCaller";
    public const string AppType = "appType";
    public const string CortexSessionId = "cortexSessionId";
    public const string PluginVersion = "pluginVersion";
    public const string DeployTarget = "deployTarget";
    public const string LegacyMode = "legacyMode";
    public const string TraceId = "traceId";
}
