namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
///     Captures a session-level transformation override that needs to be applied
///     to a DTSX executable before session synthesis.
/// </summary>
public record SessionTransformationOverride(string InstanceName, string SqlQueryOverride, string PreSql, string PostSql);
