namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// One source-linked-server -> Snowflake-name mapping.
/// </summary>
public sealed record TSqlLinkedServerNameMapping(string Source, string Target)
{
}
