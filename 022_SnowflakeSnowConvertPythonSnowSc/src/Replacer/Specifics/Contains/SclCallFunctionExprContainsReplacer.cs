/*
 * Rewrites a Scala call chain that calls Spark's Column.contains(scala.Any) into a call to
 * com.snowflake.snowpark.functions.contains. ShouldTransform and Transform both find the contains
 * link through GetContainsNode, which checks the resolved symbol of each tail expression.
 * Transform splits the chain at that link. GetCallFunctionAsExpr turns the part before it into an
 * expression, and the part after it stays on the rewritten call. The replacer is exported under
 * the "Spark->Snowpark" contract.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Contains
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclCallFunctionExprContainsReplacer : SclReplacer<SclCallFunctionExpr, SclCallFunctionExpr>
    {
        public override int Priority => 10;

        protected override bool ShouldTransform(SclCallFunctionExpr node, IPySclReplacerContext context)
        {
            // Only a resolved symbol match qualifies, so a chain with no contains link, or whose
            // tail symbols do not resolve, is left untouched.
            return GetContainsNode(node, context) != null;
        }

        protected override bool Transform(SclCallFunctionExpr node, IPySclReplacerContext context, SclCallFunctionExpr originalNode, out SclCallFunctionExpr result)
        {
            // The search runs on originalNode, so the tail it returns is one of originalNode's own
            // tails, and the comparisons against originalNode.TailExpr below rely on that.
            var containsNode = GetContainsNode(originalNode, context) as SclTailCallFunction;
            // The receiver call, with the tail expressions before contains, becomes the first
            // argument of the new contains call.
            var firstArgument = GetCallFunctionAsExpr(originalNode, containsNode);

            // The argument of the Spark contains call is turned into a column-typed second
            // argument by the shared contains utilities.
            var secondArgument = SclContainsReplacerUtils.GetContainsCurrentArgumentAsColumnType(containsNode, context);
            var newArgs = GetNewContainsArgument(containsNode, firstArgument, secondArgument);

            var functionName = Scl.Path1Id("com.snowflake.snowpark.functions.contains");
            // Copying containsNode keeps its other parts and swaps only the identifier and the
            // arguments. For tails [t1, contains(x), t2], the result is contains(head.t1,
            // converted x) followed by t2.
            var newIsCall = containsNode.Copy(false, id: functionName, arguments: newArgs);
            // The tail expressions after contains are kept on the rewritten contains call.
            result = originalNode.Copy(newIsCall, [.. originalNode.TailExpr.SkipWhile(tail => tail != containsNode).Skip(1)]);
            return true;
        }

        private Sequence<SclArgumentExprs> GetNewContainsArgument(SclTailCallFunction containsNode, SclExpr firstArgument, SclExpr secondArgument)
        {
            var newArgsList = SclContainsReplacerUtils.GenerateNewContainsArgument(containsNode, firstArgument, secondArgument);
            // The single generated argument list is wrapped in a one-element sequence, so the new
            // call has exactly one argument list.
            return new Sequence<SclArgumentExprs>([newArgsList]);
        }

        private SclExpr GetCallFunctionAsExpr(SclCallFunctionExpr node, SclTailExpr containsNode)
        {
            // TakeWhile stops at the first tail equal to containsNode, so the expression holds the
            // head call and only the tails before it.
            return SclReplacerUtils.ToExpr(node.Copy(node.CallFunction, [.. node.TailExpr.TakeWhile(tail => tail != containsNode)]));
        }

        private SclTailExpr GetContainsNode(SclCallFunctionExpr node, IPySclReplacerContext context)
        {
            foreach (var tailExpr in node.TailExpr)
            {
                // Each tail is resolved with the whole chain node as its parent.
                var symbol = context.SclSymbolResolver.GetSymbolWithParent(tailExpr, node);

                // The full signature string must match exactly, so contains overloads with other
                // parameter types are not matched. The first matching tail wins.
                if (symbol != null && symbol.FullName.Equals("org.apache.spark.sql.Column.contains(scala.Any)"))
                {
                    return tailExpr;
                }
            }

            // Returning null here makes ShouldTransform return false.
            return null;
        }
    }
}
