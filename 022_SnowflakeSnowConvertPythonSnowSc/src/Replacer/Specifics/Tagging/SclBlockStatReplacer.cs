/*
 * Tags statements that involve a Spark session. A `SclBlockStat` is matched when `HasSparkSession`
 * accepts its first `SclSimpleExpr` descendant. The statement then gets any pending EWI comments
 * attached, and if a session variable name is found, a second statement updating the query tag
 * with `context.ScalaTag` follows it. `EnterNode` and `ExitNode` push and pop a fresh list on
 * `ctx.EwiStack`, bracketing each statement's visit.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition; 
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Tagging
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclBlockStatReplacer : SclMultiReplacerBase<SclBlockStat, SclBlockStat>
    {
        public override int Priority => 30;

        public override bool ShouldTransform(SclBlockStat node, IPySclReplacerContext context)
        {
            // Only the first `SclSimpleExpr` descendant is inspected; when there is none,
            // `FirstOrDefault` passes null.
            var simpleExpr = node.DescendentCompounds().OfType<SclSimpleExpr>().FirstOrDefault();
            return SclReplacerUtils.HasSparkSession(simpleExpr, context);
        }

        public override bool Transform(SclBlockStat node, IPySclReplacerContext context, SclBlockStat originalNode, out SclBlockStat[] result)
        {
            var varName = SclReplacerUtils.GetSessionName(node.DescendentCompounds());

            // Comments are added before the result array is built, so they land on the original
            // statement rather than on the tag statement.
            if (context.CurrentEwiList.Count > 0)
            {
                node = CommentUtils.AddCommentsToNode(node, context) as SclBlockStat;
            }

            if (varName != null)
            {
                // The tag update follows the original statement, so it runs after the statement
                // that involves the session variable.
                var queryTag = CreateUpdateQueryTag(varName, context.ScalaTag);
                result = new SclBlockStat[] { node, queryTag };
            }
            else
            {
                // With no session name, only the (possibly commented) statement is returned.
                result = new SclBlockStat[] { node };
            }

            return true;
        }

        protected override void EnterNode(SclBlockStat node, IPySclReplacerContext ctx)
        {
            var stack = new List<string>();
            // Each statement gets its own empty list; `ExitNode` must pop exactly once to keep the
            // stack balanced.
            ctx.EwiStack.Push(stack);
        }

        protected override void ExitNode(SclBlockStat node, IPySclReplacerContext ctx)
        {
            ctx.EwiStack.Pop();
        }

        private SclBlockStat CreateUpdateQueryTag(string variableName, string queryTag)
        {
            return Scl.BlockStatExpr1(SclReplacerUtils.CreateUpdateQueryTag(variableName, queryTag));
        }
    }
}
