using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// A column of a `.nodes()` projection, naming the XML column its element nodes
/// are taken from and the correlation (or table) name the projection is
/// qualified by.
/// </summary>
public sealed record TSqlXmlNodesRowsetColumn(string ColumnName, string CorrelationName)
{
    /// <summary>
    /// Every column of every `.nodes()` projection in the FROM clause, walking
    /// joins on both sides; anything else contributes nothing.
    /// </summary>
    public static List<TSqlXmlNodesRowsetColumn> Collect(SqlFromClause fromClause)
    {
        // Empty when the FROM clause has no `.nodes()` projection.
        var columns = new List<TSqlXmlNodesRowsetColumn>();
        foreach (var table in fromClause.Tables)
        {
            Collect(table, columns);
        }

        return columns;
    }

    /// <summary>
    /// True when <paramref name="receiver"/> reads one of the given columns
    /// under its own correlation name.
    /// </summary>
    public static bool IsAnyColumn(
        SqlExpr receiver,
        IEnumerable<TSqlXmlNodesRowsetColumn> columns)
    {
        return columns.Any(
            column => TSqlXmlShredReferenceScanner.IsShreddedColumn(
                receiver, column.ColumnName, column.CorrelationName));
    }

    private static void Collect(
        object element,
        List<TSqlXmlNodesRowsetColumn> columns)
    {
        if (element is SqlJoinedTable join)
        {
            // The left side is walked recursively, so chains of joins are reached.
            Collect(join.TableReference, columns);
            // Only a CROSS or OUTER APPLY contributes its right-hand side; an APPLY without one
            // adds nothing.
            if (join.Join is TSqlCrossOuterApplyClause applyClause
                && applyClause.TableReference2.HasValue)
            {
                Collect(applyClause.TableReference2.Value, columns);
            }

            return;
        }

        if (element is not SqlTableFactor factor || !IsNodesRowset(factor))
        {
            return;
        }

        // Only a column list with exactly one name yields a column; factors with none or several
        // are skipped.
        if (GetColumnName(factor) is { } columnName)
        {
            columns.Add(new TSqlXmlNodesRowsetColumn(
                columnName, GetCorrelationName(factor)));
        }
    }

    private static bool IsNodesRowset(SqlTableFactor factor)
    {
        // The method name is matched without decorations, so bracketed `[nodes]` is accepted too.
        var methodName = factor switch
        {
            SqlTableValuedFunctionCall { Name: SqlDotName dotName }
                => dotName.Right.GetName(NameFormat.WithoutDecorations),
            TSqlVariableFactor { Variable: TSqlAtName atName } when atName.RightName.HasValue
                => atName.RightName.Value.GetName(NameFormat.WithoutDecorations),
            _ => null
        };
        return methodName is not null && IsNodesMethod(methodName);
    }

    private static bool IsNodesMethod(string methodName) =>
        methodName.Equals("nodes", StringComparison.OrdinalIgnoreCase);

    private static string? GetColumnName(SqlTableFactor factor)
    {
        if (factor.GetOption<SqlColumnNameList>() is not { ColumnNames.Count: 1 } columnNames)
        {
            return null;
        }

        return columnNames.ColumnNames.First.GetName(NameFormat.WithoutDecorations);
    }

    /// <summary>
    /// Returns an empty string when no AS correlation name is given.
    /// </summary>
    private static string GetCorrelationName(SqlTableFactor factor)
    {
        if (factor.GetOption<SqlAsCorrelationName>() is not { } correlation
            || !correlation.CorrelationName.HasValue)
        {
            return string.Empty;
        }

        return correlation.CorrelationName.Value.GetName(NameFormat.WithoutDecorations);
    }
}
