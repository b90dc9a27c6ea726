using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SclReplacerUtils;
using static Snowflake.SnowConvert.SparkCommon.Assessment.Utils.CommentUtils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Tagging
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTemplateStatReplacer : SclMultiReplacerBase<SclTemplateStat, SclTemplateStat>
    {
        /// <summary>
        /// Runs after the session builder replacer (priority 4), so the statement already holds the
        /// rewritten Snowpark session.
        /// </summary>
        public override int Priority => 30;

        public override bool ShouldTransform(SclTemplateStat node, SparkCommon.Assessment.SmaContext.IPySclReplacerContext context)
        {
            // Checks if the first simple expression of the TemplateStat holds a Spark session.
            return HasSparkSession(node.DescendentCompounds().OfType<SclSimpleExpr>().FirstOrDefault(), context);
        }

        public override bool Transform(SclTemplateStat node, SparkCommon.Assessment.SmaContext.IPySclReplacerContext context, SclTemplateStat originalNode, out SclTemplateStat[] result)
        {
            // The session name is read from the node's own descendants, so the added tag statement
            // targets the same variable the builder result is assigned to.
            var sessionName = GetSessionName(node.DescendentCompounds());
            var codeToAdd = CreateUpdateQueryTag(sessionName, context.ScalaTag);
            // Issues collected while visiting nested expressions are attached here as comments;
            // with an empty list the statement is returned unchanged.
            if (context.CurrentEwiList.Count > 0) node = node.AddCommentsToNode(context) as SclTemplateStat;

            // Order matters: the query tag update must follow the statement that creates the
            // session, so it is emitted second.
            result = new SclTemplateStat[] { node, codeToAdd };

            return true;
        }

        /// <summary>
        /// Sets an EWI stack to record the nested expressions issues.
        /// The EWI stack contains a list of EWIs per nested expression.
        /// </summary>
        protected override void EnterNode(SclTemplateStat node, SparkCommon.Assessment.SmaContext.IPySclReplacerContext ctx)
        {
            // Creates a new list to store the nested expression issues and push it to the EWI Stack.
            var expressionEwis = new List<string>();
            // One list per template statement; nested replacers collect into the top list, and
            // ExitNode pops it, so Enter and Exit must stay paired.
            ctx.EwiStack.Push(expressionEwis);
        }

        /// <summary>
        /// Removes the list from the stack.
        /// </summary>
        protected override void ExitNode(SclTemplateStat node, SparkCommon.Assessment.SmaContext.IPySclReplacerContext ctx)
        {
            // Pop out the EWI's list from the stack. (no check or messages is needed because this must exist at the 
            // end of the replication process)
            ctx.EwiStack.Pop();
        }

        private SclTemplateStat CreateUpdateQueryTag(string variableName, string queryTag) =>

            Scl.TemplateStatExpr(
                Scl.ExprExpr1(SclReplacerUtils.CreateUpdateQueryTag(variableName, queryTag), null)
                );
    }
}
