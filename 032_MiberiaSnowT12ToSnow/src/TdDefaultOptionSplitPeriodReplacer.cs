/*
 * Handles period default options when period types are split into a start and an end. The matching
 * shape is a two-argument function call whose second argument is a bare name. For that shape it
 * rebuilds the call, keeping the first argument and replacing the second with a date literal. That
 * literal comes from PeriodConversionUtils.GetMaxBoundValue, given the start expression and that
 * name. Any other shape is returned as is, and the original node is marked as transformed either
 * way.
 */
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionSplitPeriodReplacer : TdSingleReplaceAstDelegate<TdDefaultOptionPeriod, TdDefaultOptionPeriod, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdDefaultOptionPeriod node, T12ToSnowReplacerContext context)
    {
        return !context.UsePeriodDatatype && context.PeriodDataTypeShouldBeSplitted;
    }

    protected override TdDefaultOptionPeriod NewNode(TdDefaultOptionPeriod node, T12ToSnowReplacerContext ctx)
    {
        var domainNode = node;

        // Any other shape, such as a single argument or a non-function expression, keeps the
        // original node.
        if (node.PeriodExpr is SqlFunctionExpr functionExpr && functionExpr.ArgumentList.Arguments.Count == 2)
        {
            // The property pattern both checks the type and binds the name expression, so a
            // literal or call as the second argument does not match.
            if (functionExpr.ArgumentList.Arguments.Last is SqlArgument { Expr: SqlSingleNameExpr periodEndArg })
            {
                // This direct cast assumes the first entry is an SqlArgument; any other type would
                // throw InvalidCastException.
                var periodStartArg = (SqlArgument)functionExpr.ArgumentList.Arguments.First;
                var argumentList = Sql.ArgumentList(
                    [
                        periodStartArg,
                        Sql.Argument(Sql.DateLiteral(Sql.Literal(PeriodConversionUtils.GetMaxBoundValue(periodStartArg.Expr, periodEndArg.Name.Text))))
                    ]);

                // Copy keeps the rest of the node and swaps in the rebuilt call.
                domainNode = node.Copy(Sql.FunctionExpr(functionExpr.Name, argumentList));
            }
        }


        // The original node is marked even when a copy is returned.
        node.MarkTransformation(ctx);
        return domainNode;
    }
}
