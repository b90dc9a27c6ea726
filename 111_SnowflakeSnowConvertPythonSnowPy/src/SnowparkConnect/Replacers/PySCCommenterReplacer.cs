/*
 * Abstract base that lets any compound node pass and places the issue comments pending for that
 * node directly before it. The node is returned unchanged when nothing is pending.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

public abstract class PySCCommenterReplacer<TNode> : PyReplacerBase<TNode, TNode>
    where TNode : class, IPyCompound
{
    public override bool ShouldTransform(TNode node, IPySclReplacerContext ctx)
    {
        return true;
    }

    public override bool Transform(
        TNode node,
        IPySclReplacerContext ctx,
        TNode originalNode,
        out TNode result
    )
    {
        // Comments are looked up by originalNode rather than the rewritten node, so comments
        // registered against the node as parsed still reach its replacement.
        var comments = ctx.IssueManager.FlushIssueComments(originalNode);

        result = node;

        if (comments.Any())
        {
            result =
                CommentUtils.AddCommentsToNode(
                    CommentUtils.CommentLocation.Before,
                    node,
                    comments
                ) as TNode;
        }

        return true;
    }
}
