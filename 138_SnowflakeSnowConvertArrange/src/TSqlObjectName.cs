/*
 * Builds database, schema and name triples from parsed object names. Missing parts are filled with
 * the database_unspecified marker and the dbo schema. The extractor later replaces that database
 * marker from the active USE context.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

public readonly record struct TSqlObjectName(string Database, string Schema, string Name);

public static class TSqlObjectNames
{
    public static TSqlObjectName From(SchemaObjectName objectName)
    {
        ArgumentNullException.ThrowIfNull(objectName);
        return new TSqlObjectName(
            DatabaseOf(objectName),
            SchemaOf(objectName),
            objectName.BaseIdentifier.Value);
    }

    public static TSqlObjectName ForIndex(SchemaObjectName table, Identifier index)
    {
        ArgumentNullException.ThrowIfNull(table);
        ArgumentNullException.ThrowIfNull(index);
        // An index is named table.index, e.g. table Orders and index IX1 give Orders.IX1, and each
        // part is bracketed only when needed.
        string name = QuoteNamePartIfNeeded(table.BaseIdentifier.Value)
            + "." + QuoteNamePartIfNeeded(index.Value);
        return new TSqlObjectName(DatabaseOf(table), SchemaOf(table), name);
    }

    public static TSqlObjectName ForPrincipal(Identifier principal)
    {
        ArgumentNullException.ThrowIfNull(principal);
        return new TSqlObjectName("database_unspecified", "dbo", principal.Value);
    }

    private static string DatabaseOf(SchemaObjectName objectName)
    {
        return objectName.DatabaseIdentifier?.Value ?? "database_unspecified";
    }

    private static string SchemaOf(SchemaObjectName objectName)
    {
        return objectName.SchemaIdentifier?.Value ?? "dbo";
    }

    private static string QuoteNamePartIfNeeded(string part)
    {
        // A part containing a dot or a bracket is wrapped in brackets with each ] doubled, e.g.
        // ix]1 becomes [ix]]1].
        return part.IndexOfAny(new[] { '.', '[', ']' }) < 0
            ? part
            : "[" + part.Replace("]", "]]", StringComparison.Ordinal) + "]";
    }
}
