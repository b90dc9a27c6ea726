/*
 * Rewrites Scala `select` calls on a DataFrame or Dataset when some of their string arguments
 * refer to an aliased DataFrame. ShouldTransform needs three things: a parent simple expression, a
 * resolved symbol that is one of the two select signatures, and at least one literal argument for
 * which HasAliasedDataFrame holds. Transform then walks every argument in order. It keeps the
 * non-matching ones as they are and replaces each matching one with the call expression that
 * SclColReplacerUtils builds with an alias node.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Select
{

    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionSelectReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        /// <summary>
        /// Full symbol names, including parameter signatures, of the select overloads handled here;
        /// a symbol whose FullName is not in this set is never rewritten.
        /// </summary>
        private static readonly ImmutableHashSet<string> SelectFullNames = ImmutableHashSet.Create(
            "org.apache.spark.sql.DataFrame.select(_Seq*[scala.String])",
            "org.apache.spark.sql.Dataset[T].select(scala.String,_Seq*[scala.String])");

        public override int Priority => 17;

        protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
        {
            // The symbol is resolved together with the enclosing simple expression, so a call
            // without such a parent cannot be matched.
            if(context.Parent is not SclSimpleExpr simpleExpr)
            {
                return false;
            }

            var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, simpleExpr);

            if (symbol is null || !SelectFullNames.Contains(symbol.FullName))
            {
                return false;
            }

            // A select with no literal argument tied to an aliased DataFrame stays untouched.
            return SclArgsResolver.GetArgsLiteral(node).Any(argument =>
                SclColReplacerUtils.HasAliasedDataFrame(context, argument));
        }

        protected override bool Transform(SclTailCallFunction node, PySclReplacerContext context,
            SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            var argInfos = SclArgsResolver.GetArgsInfo(node);
            var newArgs = new List<SclExpr>();

            foreach (var argInfo in argInfos)
            {
                var resolvedLiteral = SclLiteralResolver.Resolve(argInfo.Expr);

                // Arguments with no resolvable literal, or not tied to an aliased DataFrame, pass
                // through unchanged. For example, in a two-argument select where only the second
                // matches, the first keeps its original expression.
                if (string.IsNullOrEmpty(resolvedLiteral) ||
                    !SclColReplacerUtils.HasAliasedDataFrame(context, resolvedLiteral))
                {
                    newArgs.Add(argInfo.Expr);
                    continue;
                }

                var newIdentifiedExpr = SclColReplacerUtils.CreateCallFunctionExpr(context, resolvedLiteral, shouldAddAliasNode:true);
                // Wraps the generated call in the ExprExpr1, Expr1PostfixExpr, PostfixExpr,
                // PrefixSimpleExpr chain so it fits where an SclExpr argument is expected.
                var identifiedExpr = Scl.ExprExpr1(
                    Scl.Expr1PostfixExpr(
                        Scl.PostfixExpr(
                            Scl.PrefixSimpleExpr(
                                newIdentifiedExpr), null)), null);
                newArgs.Add(identifiedExpr);
            }

            var newArgsNode = SclReplacerUtils.SclParArgumentExprs(newArgs.ToArray());
            // Every argument clause of the original call is replaced by this single parenthesized
            // list, in the same order as before.
            var newSelectNode = node.Copy(
                arguments: Sequence.Create<SclArgumentExprs>(newArgsNode)
            );
            result = newSelectNode;
            return true;

        }
    }
}
