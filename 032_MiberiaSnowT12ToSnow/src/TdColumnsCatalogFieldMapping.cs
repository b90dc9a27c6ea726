/*
 * Maps three column-catalog field names to their target names, but only when the query context
 * shows that the field belongs to the COLUMNS or COLUMNSV object. An unqualified field needs a
 * query that has a catalog object and no other table. A qualified field needs a qualifier that
 * DbcQualifierToObject resolves to one of those objects. TryGetBuiltInReferenceName uses the same
 * resolution to build a DBC-prefixed reference.
 */
namespace Miberia.Snow.T12ToSnow;

public static class TdColumnsCatalogFieldMapping
{
    /// <summary>
    /// Keys match case-insensitively, so decimaltotaldigits also maps to NUMERIC_PRECISION; any
    /// field not listed is never mapped.
    /// </summary>
    private static readonly Dictionary<string, string> FieldNames = new(StringComparer.OrdinalIgnoreCase)
    {
        { "DecimalTotalDigits", "NUMERIC_PRECISION" },
        { "DecimalFractionalDigits", "NUMERIC_SCALE" },
        { "ColumnId", "ORDINAL_POSITION" },
    };

    public static bool IsColumnsCatalogObject(string objectName) =>
        objectName.Equals("COLUMNS", StringComparison.OrdinalIgnoreCase) ||
        objectName.Equals("COLUMNSV", StringComparison.OrdinalIgnoreCase);

    public static bool TryMapUnqualified(string fieldName, T12ToSnowReplacerContext context, out string mappedName)
    {
        mappedName = string.Empty;
        if (!FieldNames.TryGetValue(fieldName, out var targetName))
        {
            return false;
        }

        if (!context.IsWithinQueryWithContext())
        {
            return false;
        }

        var queryContext = context.GetQueryContext();
        // Maps only when a catalog object is present and no other table is; mappedName stays empty
        // on every false return.
        if (!queryContext.HasColumnsCatalogObject || queryContext.HasTableOutsideColumnsCatalog)
        {
            return false;
        }

        mappedName = targetName;
        return true;
    }

    public static bool TryMapQualified(
        string fieldName,
        string qualifier,
        T12ToSnowReplacerContext context,
        out string mappedName)
    {
        mappedName = string.Empty;
        if (!FieldNames.TryGetValue(fieldName, out var targetName))
        {
            return false;
        }

        if (!IsColumnsCatalogQualifier(qualifier, context))
        {
            return false;
        }

        mappedName = targetName;
        return true;
    }

    public static bool IsColumnsCatalogQualifier(string qualifier, T12ToSnowReplacerContext context) =>
        TryGetColumnsCatalogObjectName(qualifier, context, out _);

    public static bool TryGetBuiltInReferenceName(
        string fieldName,
        string qualifier,
        T12ToSnowReplacerContext context,
        out string referenceName)
    {
        referenceName = string.Empty;
        if (!TryGetColumnsCatalogObjectName(qualifier, context, out var objectName))
        {
            return false;
        }

        // For example, qualifier c resolving to ColumnsV with field ColumnId gives
        // DBC.ColumnsV.ColumnId; the field name itself is not mapped here.
        referenceName = $"DBC.{objectName}.{fieldName}";
        return true;
    }

    private static bool TryGetColumnsCatalogObjectName(string qualifier, T12ToSnowReplacerContext context, out string objectName)
    {
        objectName = string.Empty;
        // This short-circuits: outside a query context there is no qualifier table to consult, and
        // a qualifier that resolves to a non-catalog object also fails.
        if (!context.IsWithinQueryWithContext() ||
            !context.GetQueryContext().DbcQualifierToObject.TryGetValue(qualifier, out var resolvedObjectName) ||
            !IsColumnsCatalogObject(resolvedObjectName))
        {
            return false;
        }

        objectName = resolvedObjectName;
        return true;
    }
}
