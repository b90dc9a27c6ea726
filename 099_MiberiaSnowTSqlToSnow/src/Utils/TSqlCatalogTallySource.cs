using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes T-SQL catalog views and tables referenced as tally row sources: the SYS views ALL_COLUMNS,
/// ALL_OBJECTS, COLUMNS, OBJECTS, SYSTEM_COLUMNS and SYSTEM_OBJECTS, INFORMATION_SCHEMA.COLUMNS, and
/// MASTER.DBO.SPT_VALUES (also written master..spt_values).
/// </summary>
public static class TSqlCatalogTallySource
{
    /// <summary>
    /// Lookup is ordinal and case-sensitive, so names must already be upper-cased by normalization
    /// before they reach IsCatalogName.
    /// </summary>
    private static readonly HashSet<string> TallyCatalogViews = new(System.StringComparer.Ordinal)
    {
        AllColumnsView,
        AllObjectsView,
        ColumnsView,
        ObjectsView,
        SystemColumnsView,
        SystemObjectsView,
    };
    private const string AllColumnsView = "ALL_COLUMNS";
    private const string AllObjectsView = "ALL_OBJECTS";
    private const string ObjectsView = "OBJECTS";
    private const string SystemColumnsView = "SYSTEM_COLUMNS";
    private const string SystemObjectsView = "SYSTEM_OBJECTS";
    private const string SystemSchema = "SYS";
    private const string InformationSchema = "INFORMATION_SCHEMA";
    private const string MasterDatabase = "MASTER";
    private const string DefaultSchema = "DBO";
    private const string SptValuesTable = "SPT_VALUES";
    private const string ColumnsView = "COLUMNS";

    /// <summary>Whether this table factor, or every side of a cross join, references a catalog tally source.</summary>
    public static bool IsCatalogSource(Compound element)
    {
        return element switch
        {
            SqlTableOrQueryFactor factor => IsCatalogName(factor.TableOrQuery.Names.Select(TSqlParameterNameUtils.Normalize).ToList()),
            SqlJoinedTable { Join: SqlCrossJoin { TableReference2.HasValue: true } crossJoin } join => IsCatalogSource(join.TableReference) && IsCatalogSource(crossJoin.TableReference2.Value),
            _ => false,
        };
    }

    /// <summary>Whether normalized parts reference a supported catalog name.</summary>
    public static bool IsCatalogName(IReadOnlyList<string> parts)
    {
        // A bare one-part name is never a catalog source; four-part server-qualified names are
        // also rejected.
        if (parts.Count < 2 || parts.Count > 3)
        {
            return false;
        }

        var tableName = parts[parts.Count - 1];
        var parent = parts[parts.Count - 2];
        // Two- or three-part names both match by their last two parts, so DB.SYS.OBJECTS and
        // SYS.OBJECTS are treated alike.
        if (parent == SystemSchema)
        {
            return TallyCatalogViews.Contains(tableName);
        }

        if (parent == InformationSchema)
        {
            return tableName == ColumnsView;
        }

        // The spt_values table requires all three parts with MASTER first; an empty middle part
        // matches master..spt_values, e.g. ["MASTER", "", "SPT_VALUES"].
        return tableName == SptValuesTable && parts.Count == 3 && parts[0] == MasterDatabase && (parent == DefaultSchema || parent == "");
    }
}
