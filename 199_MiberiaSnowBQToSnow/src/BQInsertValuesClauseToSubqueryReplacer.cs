/*
 * Plugs the VALUES-to-subquery conversion into the BQ->Snow rewrite pass. An INSERT VALUES node is
 * replaced by the subquery that the imported helper builds.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQInsertValuesClauseToSubqueryReplacer : SingleReplaceAstDelegate<SqlInsertValuesConstructor, SqlInsertValuesSubQuery, BQToSnowContext>
{
    private readonly IBQConvertValuesClauseToSubQuery ConvertValuesClauseToSubQueryUtils;

    [ImportingConstructor]
    public BQInsertValuesClauseToSubqueryReplacer([Import(AllowDefault = true)] IBQConvertValuesClauseToSubQuery convertValuesClauseToSubQueryUtils)
    {
        ConvertValuesClauseToSubQueryUtils = convertValuesClauseToSubQueryUtils;
    }

    protected override bool IsApplicable(SqlInsertValuesConstructor node, BQToSnowContext context)
    {
        // Conversion needs two things. Every row must be parenthesized, which also lets the cast
        // in TranslateValuesClause succeed. At least one expression in some row must be flagged as
        // unsupported, and a single such value turns the whole VALUES list into SELECTs joined by
        // UNION ALL.
        return ConvertValuesClauseToSubQueryUtils.AreValuesParenthesized(node) &&
            node.TableValueConstructor.Any(valuesList =>
            {
                return (valuesList is SqlParenthesizedExpr parenthesized) && parenthesized.Expr.Any(ConvertValuesClauseToSubQueryUtils.IsUnsupportedExpression);
            });
    }

    protected override SqlInsertValuesSubQuery NewNode(SqlInsertValuesConstructor node, BQToSnowContext ctx)
    {
        return ConvertValuesClauseToSubQueryUtils.TranslateValuesClause(node);
    }
}
