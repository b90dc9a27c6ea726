/*
 * Base for statement-level emitters that attach collected EWI messages as comments. EnterNode
 * pushes a fresh list on ctx.EwiStack and ExitNode pops it, so the push and pop must stay paired
 * per node. Transform always runs, but it rewrites the node with comments only when
 * context.CurrentEwiList is non-empty; otherwise the node is returned unchanged.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Statement
{
    public class SclBaseIssueEmitter<T> : SclIssueReplacer<T>
        where T : SclCompound, ISclCompound
    {
        protected override void EnterNode(T node, IPySclReplacerContext ctx)
        {
            var ewiMessagesList = new List<string>();
            ctx.EwiStack.Push(ewiMessagesList);
        }

        protected override bool ShouldTransform(T node, IPySclReplacerContext context)
        {
            return true;
        }

        protected override bool Transform(T node, IPySclReplacerContext context, T originalNode, out T result)
        {
            result = node;
            if (context.CurrentEwiList.Count > 0)
            {
                result = CommentUtils.AddCommentsToNode(node, context) as T;
            }

            return true;
        }

        protected override void ExitNode(T node, IPySclReplacerContext ctx)
        {
            ctx.EwiStack.Pop();
        }
    }
}
