using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decorations carrying the synthesized output column a lowered TSql-string WITH-schema
/// <c>OPENJSON(@json)</c> shred yields, its cell path relative to the matched array element, its
/// declared type and whether the DMF projects the name, from the lowering to the shared per-column view
/// assembler.
/// </summary>
public static class TSqlOpenJsonWithSchemaShredDecorations
{
    /// <summary>
    /// These keys follow the simple OPENJSON shred range and must stay distinct from it.
    /// </summary>
    private const long LoweredOpenJsonWithSchemaShredKey = 638948160000000030L;
    private const long OpenJsonWithSchemaColumnKey = 638948160000000031L;
    private const long OpenJsonWithSchemaPathKey = 638948160000000032L;
    private const long OpenJsonWithSchemaTypeKey = 638948160000000033L;
    private const long OpenJsonWithSchemaProjectsNameKey = 638948160000000034L;

    /// <summary>
    /// Marks a node as the lowered TSql-string WITH-schema <c>OPENJSON(@json)</c> shred.
    /// </summary>
    public static void SetLoweredOpenJsonWithSchemaShred(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(LoweredOpenJsonWithSchemaShredKey).Save(node, true);
    }

    /// <summary>
    /// Whether the node is a lowered TSql-string WITH-schema <c>OPENJSON(@json)</c> shred.
    /// </summary>
    public static bool IsLoweredOpenJsonWithSchemaShred(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, LoweredOpenJsonWithSchemaShredKey, false);
    }

    /// <summary>
    /// Records the synthesized output column the DMF projects, its cell path relative to the matched
    /// array element, its declared type, and whether that DMF projects the name.
    /// </summary>
    public static void SetOpenJsonWithSchemaColumn(this ICompound node, IDecorable instance, string column, string path, SqlDataType declaredType, bool projectsName)
    {
        // All four values are written together, though the read only checks three of them.
        instance.GetDecoration<string>(OpenJsonWithSchemaColumnKey).Save(node, column);
        instance.GetDecoration<string>(OpenJsonWithSchemaPathKey).Save(node, path);
        instance.GetDecoration<SqlDataType>(OpenJsonWithSchemaTypeKey).Save(node, declaredType);
        instance.GetDecoration<bool>(OpenJsonWithSchemaProjectsNameKey).Save(node, projectsName);
    }

    /// <summary>
    /// Tries to read back the synthesized output column, its path, its declared type and whether the DMF
    /// projects the name. Returns <c>false</c> when the column, path or type is missing.
    /// </summary>
    public static bool TryGetOpenJsonWithSchemaColumn(this ICompound node, IDecorable instance, out string column, out string path, out SqlDataType declaredType, out bool projectsName)
    {
        column = node.GetDecoration(instance, OpenJsonWithSchemaColumnKey, string.Empty) ?? string.Empty;
        path = node.GetDecoration(instance, OpenJsonWithSchemaPathKey, string.Empty) ?? string.Empty;
        // The type has no empty default, so null stands for "not recorded".
        declaredType = node.GetDecoration<SqlDataType>(instance, OpenJsonWithSchemaTypeKey, null);
        projectsName = node.GetDecoration(instance, OpenJsonWithSchemaProjectsNameKey, false);
        // The column, the path and the type must all be present. projectsName is not part of this
        // check, because false is a valid recorded value.
        return column.Length > 0 && path.Length > 0 && declaredType is not null;
    }
}
