// Written for this build from its callers (InfPcEmbeddedSqlNameResolver, InfPcTargetLocationResolver,
// DbtSourceSpecWriter, the source qualifier translators ...); the first commit does not hold it.
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>Snowflake double-quoted identifiers: quoting, unquoting and qualified names.</summary>
public static class EtlIdentifierQuoting
{
    /// <summary>The name in double quotes, with any double quote inside it doubled.</summary>
    public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// <summary>The name without its surrounding double quotes (inner doubled quotes made single); other names as they are.</summary>
    public static string? StripQuotes(string? name)
        => name is { Length: >= 2 } && name[0] == '"' && name[^1] == '"' ? name[1..^1].Replace("\"\"", "\"") : name;

    /// <summary>Database.Schema.Table with each given part quoted; a missing database or schema is left out.</summary>
    public static string ComposeFullName(string? database, string? schema, string table)
        => string.Join(".", new[] { database, schema, table }.Where(part => !string.IsNullOrEmpty(part)).Select(part => Quote(StripQuotes(part)!)));
}
