namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Action taken on a sandbox instance, as reported to the user.
/// </summary>
public static class SandboxInstanceAction
{
    /// <summary>
    /// Lowercase values shown to the user as the action taken on an instance.
    /// </summary>
    public const string Created = "created";
    public const string Resumed = "resumed";
    public const string Deleted = "deleted";
    public const string Absent = "absent";
}
