/*
 * Translates Oracle COLLECT into ARRAY_AGG. Without an ORDER BY in the first argument, the call is
 * only renamed. With one, ORDER BY is stripped from every composite argument. If a non-ALL
 * quantifier is present and the sort key is not the aggregated name itself, the unordered call is
 * flagged as unsupported. Otherwise the ordering moves into a WITHIN GROUP clause. Every path adds
 * an issue comment about null handling.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCollectFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        protected override object SelectionKey => "COLLECT";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var baseFunctionName = Sql.SingleNameExpr((SqlIdent)"ARRAY_AGG");
            // Only the first composite argument is checked for a quantifier and an ORDER BY.
            var firstArgumentItem = node.ArgumentList.Arguments.OfType<SqlCompositeArgument>().FirstOrDefault();
            var orderByArgument = firstArgumentItem?.PostArguments.OfType<SqlOrderBy>().FirstOrDefault();

            if (orderByArgument == null)
            {
                var normalFunctionResult = node.Copy(baseFunctionName, null, ctx);
                AddNullSemanticsNorvevex(normalFunctionResult, ctx);
                return normalFunctionResult;
            }

            var arguments = node.ArgumentList.Arguments
                .Select(argument => RemoveOrderBy(argument, ctx))
                .ToList();

            // For example, COLLECT(DISTINCT x ORDER BY x) becomes ARRAY_AGG(DISTINCT x) WITHIN
            // GROUP (ORDER BY x), while COLLECT(DISTINCT x ORDER BY y) is flagged and loses its
            // ordering.
            if (HasDistinctQuantifier(firstArgumentItem) && !OrderByKeyIsAggregatedExpression(orderByArgument, firstArgumentItem))
            {
                var unsupportedFunctionResult = node.Copy(baseFunctionName, Sql.ArgumentList(arguments.ToSeq<SqlArgumentBase, SqlComma>()), ctx);
                EwiProcessor.AddEwiDecoration(unsupportedFunctionResult, ctx, IssueName.OraCalculatedArrayCollectAggCalculatedOrAggregated, CommentPos.Above);
                AddNullSemanticsNorvevex(unsupportedFunctionResult, ctx);
                return unsupportedFunctionResult;
            }

            var withinGroupFunctionInvocation = Sql.CompositeFunction(
                baseFunctionName,
                Sql.ArgumentList(arguments.ToSeq<SqlArgumentBase, SqlComma>()),
                Sequence.Create<ISqlPostFunction>(
                    Sql.WithinGroup(true, true, orderByArgument)));
            AddNullSemanticsNorvevex(withinGroupFunctionInvocation, ctx);
            return withinGroupFunctionInvocation;
        }

        private static bool HasDistinctQuantifier(SqlCompositeArgument argument)
        {
            var quantifier = argument.PreArguments.OfType<SqlSetQuantifier>().FirstOrDefault();
            // A missing quantifier or ALL means no distinct. Any other quantifier counts as
            // distinct.
            return quantifier != null && quantifier is not SqlSetQuantifierAll;
        }

        private static bool OrderByKeyIsAggregatedExpression(SqlOrderBy orderBy, SqlCompositeArgument argument)
        {
            // The aggregated argument must be a plain name, so an expression such as x + 1 never
            // matches.
            if (argument.Argument.Value?.ToRegularArgument()?.Expr is not SqlExprName argumentName)
            {
                return false;
            }

            var directions = orderBy.Columns.OfType<SqlOrderDirection>().ToList();

            // Requires exactly one sort column, and it must be a direction entry over a plain
            // name. Several keys or an expression key return false. Names are compared in simple
            // form, ignoring case.
            if (directions.Count == orderBy.Columns.Count && directions.Count == 1
                && directions[0].Expr is SqlExprName orderName)
            {
                return orderName.GetName(NameFormat.Simple).Equals(argumentName.GetName(NameFormat.Simple), StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        private static SqlArgumentBase RemoveOrderBy(SqlArgumentBase argument, OraToSnowContext ctx)
        {
            if (argument is not SqlCompositeArgument compositeArgument)
            {
                return argument;
            }

            // Non-composite arguments were returned above unchanged. Only composite ones lose
            // their SqlOrderBy post arguments, in a copy.
            var postArgumentsWithoutOrderBy = compositeArgument.PostArguments.RemoveElementsFromSequence<ISqlPostArgument, SqlOrderBy>();
            return compositeArgument.Copy(null, null, postArgumentsWithoutOrderBy, ctx);
        }

        private void AddNullSemanticsNorvevex(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraCalculatedArrayCollectAggNulls, CommentPos.Above);
        }
    }
}
