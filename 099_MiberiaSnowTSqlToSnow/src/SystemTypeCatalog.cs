/*
 * Describes the columns and join-key columns of two T-SQL type catalogs, SYS.TYPES and
 * SYS.SYSTYPES, and finds them by object key. Every name set and the key lookup ignore case, so
 * "sys.types" finds the same entry as "SYS.TYPES". Callers first get a catalog through
 * TryGetCatalog and then test column names against the sets it returns.
 * IsColumnCatalogTypeIdColumn separately checks a name against a fixed list of type-identifier
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miberia.Snow.TSqlToSnow;

public sealed class SystemTypeCatalogInfo
{
    public SystemTypeCatalogInfo(
        IEnumerable<string> columns,
        IEnumerable<string> uniqueJoinKeyColumns,
        IEnumerable<string> nonUniqueJoinKeyColumns)
    {
        // Each input goes into an ordinal ignore-case set, so entries that differ only in case
        // become one member and later Contains checks ignore case.
        Columns = ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase, columns);
        UniqueJoinKeyColumns = ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase,
            uniqueJoinKeyColumns);
        NonUniqueJoinKeyColumns = ImmutableHashSet.CreateRange(StringComparer.OrdinalIgnoreCase,
            nonUniqueJoinKeyColumns);
    }

    public ImmutableHashSet<string> Columns { get; }

    public ImmutableHashSet<string> UniqueJoinKeyColumns { get; }

    public ImmutableHashSet<string> NonUniqueJoinKeyColumns { get; }
}

public static class SystemTypeCatalog
{
    public const string TypeNameColumn = "name";
    public const string TargetTypeNameColumn = "DATA_TYPE";

    /// <summary>
    /// Lists the type-id columns of both catalogs together with the target DATA_TYPE column;
    /// membership ignores case.
    /// </summary>
    private static readonly ImmutableHashSet<string> ColumnCatalogTypeIdColumns =
        ImmutableHashSet.Create(
            StringComparer.OrdinalIgnoreCase,
            "user_type_id",
            "system_type_id",
            "xtype",
            "xusertype",
            TargetTypeNameColumn);

    private static readonly SystemTypeCatalogInfo Types = new(
        columns: [
            TypeNameColumn,
            "system_type_id",
            "user_type_id",
            "schema_id",
            "principal_id",
            "max_length",
            "precision",
            "scale",
            "collation_name",
            "is_nullable",
            "is_user_defined",
            "is_assembly_type",
            "default_object_id",
            "rule_object_id",
            "is_table_type",
        ],
        uniqueJoinKeyColumns: ["user_type_id"],
        nonUniqueJoinKeyColumns: ["system_type_id"]);

    private static readonly SystemTypeCatalogInfo SysTypes = new(
        columns: [
            TypeNameColumn,
            "xtype",
            "status",
            "xusertype",
            "length",
            "xprec",
            "xscale",
            "tdefault",
            "domain",
            "uid",
            "reserved",
            "collationid",
            "usertype",
            "variable",
            "allownulls",
            "type",
            "printfmt",
            "prec",
            "scale",
            "collation",
        ],
        uniqueJoinKeyColumns: ["xusertype"],
        nonUniqueJoinKeyColumns: ["xtype"]);

    /// <summary>
    /// Keys are schema-qualified source names matched without regard to case; a repeated key here
    /// would make Add throw during type initialization.
    /// </summary>
    private static readonly ImmutableDictionary<string, SystemTypeCatalogInfo> Catalogs =
        ImmutableDictionary.Create<string, SystemTypeCatalogInfo>(StringComparer.OrdinalIgnoreCase)
            .Add("SYS.TYPES", Types)
            .Add("SYS.SYSTYPES", SysTypes);

    public static bool TryGetCatalog(string objectKey, out SystemTypeCatalogInfo info)
    {
        // A null or empty key returns false before the dictionary is used, because
        // ImmutableDictionary throws on a null key.
        if (string.IsNullOrEmpty(objectKey))
        {
            info = null!;
            return false;
        }

        // On a miss TryGetValue leaves info null despite the non-nullable signature, so callers
        // must check the returned bool first.
        return Catalogs.TryGetValue(objectKey, out info!);
    }

    public static bool IsColumnCatalogTypeIdColumn(string columnName) =>
        ColumnCatalogTypeIdColumns.Contains(columnName);
}
