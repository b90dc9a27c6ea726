using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces a named VALUES row source inside a sql function body with a derived table
/// built from one select per row, combined with UNION ALL.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionValuesDerivedTableReplacer : TSqlSingleReplaceAstDelegate<SqlParenthesizedJoinedTable, SqlTableReference, TSqlToSnowContext>
{
    /// <summary>
    /// Turns a named VALUES row source into a derived table with one SELECT per row joined by UNION
    /// ALL.
    /// </summary>
    private static SqlEmit Sql
        => SqlEmit.Instance;

    public override PriorityLevel SCPriority
        => PriorityLevel.Level10;

    /// <summary>
    /// Rows with parse errors block the rewrite, and at least one row must read a row name.
    /// </summary>
    protected override bool IsApplicable(SqlParenthesizedJoinedTable node, TSqlToSnowContext context)
    {
        if(!TSqlUdfApplyInliner.IsInSqlFunctionBody(context)
            || node.Element is not TSqlTableValueConstructorTableFactor
            || ApplyValuesRowSourceHelper.TryReadNamedRowSource(node) is not { } rowSource
            || rowSource.Rows.Any(row => TSqlDecorations.HasValuesRowParseError(row, context.ItemInstance)))
        {
            return false;
        }

        // Skipped when the table is an APPLY operand.
        return rowSource.Rows.Any(row => TSqlUdfApplyDecorations.ReadsValuesRowName(row, context.ItemInstance)) && IsBaseTableReference(context);
    }

    protected override SqlTableReference NewNode(SqlParenthesizedJoinedTable node, TSqlToSnowContext context)
    {
        var rowSource = ApplyValuesRowSourceHelper.TryReadNamedRowSource(node);

        var selects = new List<SqlSelect>();

        foreach(var row in rowSource!.Rows)
        {
            var columns = new List<SqlExpr>(row.Expr.Count);
            // Each value is aliased by the column name at the same position, so every row needs no
            // more values than there are column names.
            for(var index = 0; index < row.Expr.Count; index++)
            {
                columns.Add(Sql.ExprAlias(row.Expr[index], Sql.AsClause(rowSource.ColumnNames[index], true)));
            }

            selects.Add(Sql.Select(Sql.SelectBody(columns: Sequence.Create<SqlExpr, SqlComma>(columns, null, false))));
        }

        // A single row yields a plain SELECT; two or more rows yield, for example, three rows as
        // SELECT UNION ALL SELECT UNION ALL SELECT. An empty row list would throw here.
        ISqlQuery query = selects[0];
        if(selects.Count > 1)
        {
            var unionAll = Sql.Union(Sql.SetQuantifierAll());
            query = Sql.SetOperation(selects[0], Sequence.Create<ISqlQuery>(selects.Skip(1)
                .Select(select => (ISqlQuery)Sql.SetOperationPart(unionAll, select)).ToList()));
        }

        var subQuery = Sql.SubQuery(query, true, true);
        // The original correlation name and options are carried onto the derived table.
        return Sql.DerivedTableFactor(subQuery, TableFactorOptionEmitter.CreateSequence(rowSource.Correlation));
    }

    /// <summary>
    /// Returns true when the nearest enclosing apply, join or FROM clause is a join or a
    /// FROM clause, that is, when the table is not an operand of an APPLY.
    /// </summary>
    private static bool IsBaseTableReference(TSqlToSnowContext context)
    {
        // Only the nearest enclosing APPLY, join or FROM clause decides; farther ancestors are
        // ignored.
        var parent = context.GetParents().FirstOrDefault(context, (_, parent) =>
            parent is TSqlCrossOuterApplyClause or SqlJoinedTable or SqlFromClause);

        return parent is SqlJoinedTable or SqlFromClause;
    }
}
