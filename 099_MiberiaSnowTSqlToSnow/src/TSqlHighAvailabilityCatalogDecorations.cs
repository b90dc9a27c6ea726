/*
 * Stores on a table-or-query factor a bool saying whether its high-availability catalog reference
 * is schema-qualified. The value is read back through a try-get, so a factor that was never marked
 * can be told apart from one marked false.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decoration recording whether a SQL Server high-availability catalog
/// reference is schema-qualified.
/// </summary>
public static class TSqlHighAvailabilityCatalogDecorations
{
    private const long SchemaQualifiedReferenceKey = 639975610000000001L;

    public static void SetHaCatalogSchemaQualifiedReference(
        this SqlTableOrQueryFactor node,
        IDecorable instance,
        bool value)
        => node.SetDecoration(instance, SchemaQualifiedReferenceKey, value);

    public static bool TryGetHaCatalogSchemaQualifiedReference(
        this SqlTableOrQueryFactor node,
        IDecorable instance,
        out bool value)
        => instance
            .GetDecoration<bool>(SchemaQualifiedReferenceKey)
            .TryGetValue(node, out value);
}
