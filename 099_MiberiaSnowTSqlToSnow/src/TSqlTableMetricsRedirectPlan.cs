/*
 * Holds what was extracted from a recognized metadata query: its projected columns, filter
 * predicates, ordering and flags describing its shape. TargetObject gives the view the replacement
 * query reads from.
 */
using System.Collections.Generic;
using CoreAst = Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Parsed shape of a recognized TSQL metadata query.
/// </summary>
public class TSqlTableMetricsRedirectPlan
{
    public List<CoreAst.SqlExpr> Columns { get; } = new();
    public List<CoreAst.SqlExpr> Predicates { get; } = new();
    public List<CoreAst.SqlOrderByValue> OrderByValues { get; } = new();
    public List<int> AssignedColumnPositions { get; } = new();
    public HashSet<string> NoEquivalentColumnNames { get; } =
        new(TSqlIdentifierName.PartComparer);

    public bool HasNoEquivalentColumn { get; set; }
    public bool HasUnnamedNoEquivalentColumn { get; set; }
    public int? ObjectIdSelectorPosition { get; set; }
    public bool ObjectIdCallIsLeftOperand { get; set; }
    public int RowSumProjectionCount { get; set; }
    public bool IsSummedTableLookup { get; set; }
    public bool FiltersHeapOrClusteredIndex { get; set; }
    public string DatabaseQualifier { get; set; }
    public bool ReadsStorageSize { get; set; }

    public string TargetObject()
    {
        // A null or empty DatabaseQualifier gives the bare view name, while mydb gives
        // mydb.INFORMATION_SCHEMA.TABLES.
        return string.IsNullOrEmpty(DatabaseQualifier)
            ? TSqlTableMetricsCatalog.TargetObject
            : DatabaseQualifier + "." + TSqlTableMetricsCatalog.TargetObject;
    }
}
