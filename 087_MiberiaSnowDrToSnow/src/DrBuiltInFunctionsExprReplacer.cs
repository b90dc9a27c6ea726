/*
 * Rewrites function calls from the Dr dialect into Snow SQL. It is registered through MEF under
 * the "Dr->Snow" key. A call is handled only when its unquoted name is a key of FunctionsMappings.
 * NewMappings lists name-to-name renames such as TEXTCAT to CONCAT. NewNode handles aggregates
 * that carry a FILTER clause itself, because the target form has no FILTER: it folds the filter
 * condition into the arguments. Every other call goes to the base mapper.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrBuiltInFunctionsExprReplacer : SqlBuiltInFunctionsMapperDelegate<DrToSnowContext>
    {
        /// <summary>
        /// Keys match without regard to case, so strlen and STRLEN both map to LENGTH. Some
        /// entries, such as TRUNC and REGEXP_REPLACE, map a name to itself.
        /// </summary>
        protected override ImmutableDictionary<string, FunctionMapping> NewMappings =>
            ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
                .Add("TEXTCAT", new FunctionMapping("CONCAT"))
                .Add("STRLEN", new FunctionMapping("LENGTH"))
                .Add("STRING_TO_ARRAY", new FunctionMapping("SPLIT"))
                .Add("BITWISE_AND", new FunctionMapping("BITAND"))
                .Add("BITWISE_OR", new FunctionMapping("BITOR"))
                .Add("BITWISE_XOR", new FunctionMapping("BITXOR"))
                .Add("BITWISE_SHIFT_RIGHT", new FunctionMapping("BITSHIFTRIGHT"))
                .Add("BITWISE_SHIFT_LEFT", new FunctionMapping("BITSHIFTLEFT"))
                .Add("BITWISE_COMPLEMENT", new FunctionMapping("BITNOT"))
                .Add("DECODE_BASE64_UTF8", new FunctionMapping("BASE64_DECODE_STRING"))
                .Add("TRUNC", new FunctionMapping("TRUNC"))
                .Add("BIT_AND", new FunctionMapping("BITAND_AGG"))
                .Add("BIT_OR", new FunctionMapping("BITOR_AGG"))
                .Add("BIT_XOR", new FunctionMapping("BITXOR_AGG"))
                .Add("CONTAINS_STRING", new FunctionMapping("CONTAINS"))
                .Add("REGEXP_REPLACE", new FunctionMapping("REGEXP_REPLACE"))
                .Add("APPROX_COUNT_DISTINCT_BUILTIN", new FunctionMapping("APPROX_COUNT_DISTINCT"));

        protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context) =>
            FunctionsMappings.ContainsKey(node.GetFunctionName().RemoveMultipleQuotes());

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            if (node is SqlCompositeFunction compositeFunction)
            {
                var filterClause = compositeFunction.GetFirstPostFunctionOfType<SqlFilterClause>();
                if (filterClause != null)
                {
                    // A set quantifier such as DISTINCT on the first argument skips the FILTER
                    // rewrite. The node then goes to the base mapper unchanged.
                    var argument = node.GetArgumentAt<SqlCompositeArgument>(0);
                    if (argument?.GetFirstPreArgumentOfType<SqlSetQuantifier>() != null)
                    {
                        return base.NewNode(node, ctx);
                    }

                    var functionName = node.GetFunctionName().RemoveMultipleQuotes();
                    var isCount = functionName.Equals("COUNT", StringComparison.OrdinalIgnoreCase);
                    // All post-function clauses except the FILTER are kept and attached to the
                    // rebuilt call, so they are not lost.
                    var remainingPosts = compositeFunction.PostFunctions.Where(
                        pf => pf is not SqlFilterClause).ToList();

                    // COUNT(*) FILTER (WHERE c) becomes COUNT_IF(c). This branch returns COUNT_IF
                    // directly and does not pass through the base name mapping.
                    if (isCount && node.GetArgumentAt(0)?.GetExpression() is ISqlSelectAllColumns { HasAsterisk: true })
                    {
                        var condition = filterClause.Where.Condition;
                        // A bare column name is wrapped as TO_BOOLEAN(name), so COUNT_IF gets a
                        // boolean expression rather than a raw column value.
                        if (condition is SqlExprName)
                        {
                            condition = Sql.FunctionExpr(
                                Sql.SingleNameExpr("TO_BOOLEAN"),
                                Sql.ArgumentList(
                                    Sql.Argument(condition)));
                        }

                        var countIfArguments = Sql.ArgumentList(
                            Sql.Argument(condition));
                        var countIfName = Sql.SingleNameExpr("COUNT_IF");
                        return remainingPosts.Count == 0
                            ? Sql.FunctionExpr(countIfName, countIfArguments)
                            : Sql.CompositeFunction(countIfName, countIfArguments, remainingPosts);
                    }

                    // SUM(v) FILTER (WHERE c) becomes SUM(CASE WHEN c THEN v END). Rows failing c
                    // yield NULL, which standard SQL aggregates skip. The original function name
                    // is kept and not mapped.
                    if (node.GetArgumentAt(0)?.GetExpression() is { } valueExpression)
                    {
                        return remainingPosts.Count == 0
                            ? Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(Sql.Argument(
                                Sql.CaseExpr(caseOption: Zenletia.Common.AST.Sequence.Create<SqlCaseOption>(Sql.CaseWhen(filterClause.Where.Condition, valueExpression))))))
                            : Sql.CompositeFunction(Sql.SingleNameExpr(functionName),
                                Sql.ArgumentList(Sql.Argument(Sql.CaseExpr(
                                    caseOption: Zenletia.Common.AST.Sequence.Create<SqlCaseOption>(Sql.CaseWhen(filterClause.Where.Condition, valueExpression))))),
                                remainingPosts);
                    }
                }
            }

            // This is reached for non-composite calls, calls without a FILTER, and filtered calls
            // with no first argument.
            return base.NewNode(node, ctx);
        }
    }
}
