using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// The columns of Oracle data-dictionary views that an anchored type may name,
/// with their types as Oracle registers them.
/// </summary>
public static class OraDataDictionaryColumnCatalog
{
    private const long Varchar2Of128 = 128;

    /// <summary>
    /// Keys are canonical VIEW.COLUMN names compared ordinally, so lookups must pass through
    /// CanonicalSegments first.
    /// </summary>
    private static readonly FrozenDictionary<string, SqlSymbolType> Columns =
        new Dictionary<string, SqlSymbolType>(StringComparer.Ordinal)
        {
            ["USER_TABLES.TABLE_NAME"] =
                new SqlSymbolType(SqlType.Varchar2, "Varchar2", Varchar2Of128),
            ["USER_TAB_PARTITIONS.PARTITION_NAME"] =
                new SqlSymbolType(SqlType.Varchar2, "Varchar2", Varchar2Of128),
        }.ToFrozenDictionary(StringComparer.Ordinal);

    /// <summary>
    /// The view part of each key, everything before the first dot; for example USER_TABLES from
    /// USER_TABLES.TABLE_NAME.
    /// </summary>
    private static readonly FrozenSet<string> Views =
        Columns.Keys.Select(column => column[..column.IndexOf('.')]).ToFrozenSet(
            StringComparer.Ordinal);


    /// <summary>
    /// The type Oracle registers for the column an anchored type names, or <c>null</c>
    /// if it is not one of those supplied.
    /// </summary>
    public static SqlSymbolType? GetColumnType(string anchorName)
    {
        // Only a two-segment canonical name, view then column, can match; anything else yields
        // null.
        var segments = OraPackageTypeIdentifier.CanonicalSegments(anchorName);
        return segments.Count == 2
            && OraPackageTypeIdentifier.DenotesCanonicalName(anchorName)
            ? Columns.GetValueOrDefault(string.Join('.', segments))
            : null;
    }

    /// <summary>Whether <paramref name="type"/> is one of those supplied.</summary>
    public static bool Supplies(SqlSymbolType? type)
        => type is not null && Columns.Values.Any(column => ReferenceEquals(column, type));

    /// <summary>
    /// Whether the item's scope declares none of the names the views occupy.
    /// </summary>
    public static bool IsViewNameFreeIn(Compound itemScope)
    {
        // Prepend includes the scope itself, so a view name declared by the item directly is also
        // caught.
        foreach (var compound in itemScope.DescendentCompounds(false).Prepend(itemScope))
        {
            // Only single-segment names of DDL elements are checked; a qualified name never
            // collides with a view.
            if (compound is SqlDataDefinitionLanguage ddl
                && ddl is ISqlNamedElement named
                && OraPackageTypeIdentifier.CanonicalSegments(named.GetName()?.GetName())
                       is [var name]
                && Views.Contains(name))
                return false;
        }

        return true;
    }
}
