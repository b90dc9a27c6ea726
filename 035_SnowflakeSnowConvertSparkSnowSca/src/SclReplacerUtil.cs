/*
 * Rewrites Scala count calls. MatchFullName resolves a call's symbol and compares its full name.
 * GetCountFunction copies a call and, when its name matches, replaces its arguments with one
 * expression of the form col(argument), where the argument comes from
 * SclTailCallFunctionCountReplacer.GenerateArgument.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Count;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow
{
    public static class SclReplacerUtil
    {
        internal static bool MatchFullName(SclTailCallFunction node, IPySclReplacerContext context, string countFullName)
        {
            var symbol = context.SclSymbolResolver.GetSymbol(node);

            // An unresolved symbol never matches; when resolved, the full name must match exactly,
            // with case counting.
            if (symbol == null)
            {
                return false;
            }

            return symbol.FullName.Equals(countFullName);
        }

        internal static SclTailCallFunction GetCountFunction(SclTailCallFunction node, string name, string col)
        {
            var actualFunctionName = node.Id.GetName();
            // Only the first argument list is used, so a call with several argument lists ends up
            // with one after the copy.
            var argumentExpr = node.Arguments.First;
            // if we have the name col argument change it to literal
            if (actualFunctionName.Equals(name))
            {
                argumentExpr = GenerateOneArgumentCase(argumentExpr, col);
            }

            return node.Copy(arguments: new List<SclArgumentExprs>() { argumentExpr });
        }

        private static SclArgumentExprs GenerateOneArgumentCase(SclArgumentExprs exprs, string col)
        {
            SclExpr literalArgument = GenerateParArgumentLit(exprs, col);
            // Wraps the single built expression in a parenthesised argument list.
            var oneArgumentNode = SclEmit.Instance.ParArgumentExprs(SclEmit.Instance.Exprs(new List<SclExpr> { literalArgument }), default);
            return oneArgumentNode;
        }

        private static SclExpr GenerateParArgumentLit(SclArgumentExprs exprs, string col)
        {
            var columnExplicit = SclTailCallFunctionCountReplacer.GenerateArgument(exprs);
            var tail = SclEmit.Instance.TailExprArgumentExprs(columnExplicit);
            var colExpr = SclReplacerUtils.CreateSingleExprPath(col);
            // Applies col as a call to the generated argument; for col "c" this gives c(argument).
            var singleExpr = SclEmit.Instance.SimpleExpr(colExpr, new SclTailExpr[] { tail });
            return SclReplacerUtils.ToExpr(singleExpr);
        }
    }
}
