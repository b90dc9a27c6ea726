namespace Snowflake.DataMigrator.Core.AliasMapping;

/// <summary>
/// Resolves the names Redshift uses for a data type (the aliases accepted in DDL and the long
/// names information_schema reports) to one canonical type name.
/// </summary>
public static class RedshiftAliasMapping
{
    private static readonly Dictionary<string, string> Aliases = new(StringComparer.OrdinalIgnoreCase)
    {
        { "int2", "smallint" },
        { "int", "integer" },
        { "int4", "integer" },
        { "int8", "bigint" },
        { "numeric", "decimal" },
        { "float4", "real" },
        { "float", "double precision" },
        { "float8", "double precision" },
        { "bool", "boolean" },
        { "character", "char" },
        { "nchar", "char" },
        { "bpchar", "char" },
        { "character varying", "varchar" },
        { "nvarchar", "varchar" },
        { "text", "varchar" },
        { "timestamp without time zone", "timestamp" },
        { "timestamp with time zone", "timestamptz" },
        { "time without time zone", "time" },
        { "time with time zone", "timetz" },
        { "varbinary", "varbyte" },
        { "binary varying", "varbyte" },
    };

    /// <summary>
    /// Returns the canonical name of <paramref name="typeName"/>; a length or precision suffix such
    /// as "(256)" is ignored, and a name that is not an alias is returned trimmed, as given.
    /// </summary>
    public static string GetSourceTypeName(string typeName)
    {
        var name = typeName.Trim();
        var parenthesis = name.IndexOf('(');
        if (parenthesis >= 0)
        {
            name = name[..parenthesis].TrimEnd();
        }

        return Aliases.TryGetValue(name, out var canonical) ? canonical : name;
    }
}
