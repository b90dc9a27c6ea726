/*
 * Rewrites a CREATE VIEW whose body is a VALUES list into a view that selects all columns from
 * that list used as a derived table. The derived table is aliased with the view's own name and,
 * when present, its column list. Its very high priority is used to order it against other
 * replacers.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
public class PgViewValuesReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateView, SqlCreateView, PgToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlCreateView node, PgToSnowContext context)
        => PgDecorations.IsViewWithValuesOption(node, context.ItemInstance);

    protected override bool ReplaceTopLevel(SqlCreateView node, PgToSnowContext ctx, out SqlCreateView result)
    {
        // Values is null when the body is not a view query expression wrapping a VALUES query.
        PgValuesQuery values = (node.QueryExpression.Value as SqlViewQueryExpression)?.QueryExpression as PgValuesQuery;

        // The derived table is named after the view, e.g. AS v, so the outer SELECT * reads from
        // it.
        List<ISqlTableFactorOption> tableFactorOptions = new()
        {
            Sql.AsCorrelationName(aas: true, correlationName: node.ViewName)
        };

        // For CREATE VIEW v(a, b) AS VALUES (1, 2) the result is SELECT * FROM (VALUES (1, 2)) AS
        // v(a, b); with no column names the alias is just v.
        if (node.ColumnNameListClause.ColumnNames.Count != 0)
        {
            tableFactorOptions.Add(Sql.ColumnNameList(Sequence.Create<SqlName, SqlComma>(node.ColumnNameListClause.ColumnNames, null)));
        }

        var subquery = Sql.DerivedTableFactor(Sql.SubQuery(values, true, true), tableFactorOptions);
        var fromClause = Sql.FromClause(true, [subquery]);
        var selectBody = Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")), Sequence.Create<SqlSelectBodyClause>(fromClause));
        var select = Sql.Select(selectBody);

        // The column names are not passed to the new view; they survive only through the
        // derived-table alias built above, while start, name and options are copied over.
        result = Sql.CreateView(
            viewStart: node.ViewStart
            , viewName: node.ViewName
            , viewSpecification: null
            , aas: true
            , queryExpression: Sql.ViewQueryExpression(select)
            , viewOptions: node.ViewOptions
        );

        return true;
    }
}
