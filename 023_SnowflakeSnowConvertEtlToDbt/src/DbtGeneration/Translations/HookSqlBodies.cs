namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// The pre, post, session-pre and session-post hook SQL bodies of a translated package.
/// </summary>
public sealed record HookSqlBodies(string PreSql, string PostSql, string SessionPreSql, string SessionPostSql);
