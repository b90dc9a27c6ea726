/*
 * Runs on every statement and returns one or more statements in its place. It strips null nodes
 * and puts the flushed issue comments for the original statement before it. It then prepends any
 * session initialization statements collected in the shared context, such as the conf statements
 * recorded by PySCAssignSessionReplacer, and clears them so each is emitted only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PySCStatReplacer : PyMultiReplacerBase<PyStat, PyStat>
{
    public override bool ShouldTransform(PyStat node, IPySclReplacerContext ctx)
    {
        return true;
    }
    public override bool Transform(
        PyStat node,
        IPySclReplacerContext ctx,
        PyStat originalNode,
        out PyStat[] result)
    {
        var newNode = PyReplacerUtils.RemoveNullNodesIfNeeded(node);
        var comments = ctx.IssueManager.FlushIssueComments(originalNode);
        
        // Comments are attached only to the statement itself, not to the session statements placed
        // before it.
        if (comments.Length != 0)
        {
            newNode =
                CommentUtils.AddCommentsToNode(CommentUtils.CommentLocation.Before, newNode, comments) as PyStat;
        }

        var sessionStats = GetSessionStats(ctx);
        int i = 0;
        // One slot for each pending session statement plus one for the statement. Two pending
        // statements give an array of three, with the rewritten statement at index 2.
        var resultStats = new PyStat[1 + sessionStats.Length];
        sessionStats.CopyTo(resultStats, i);
        i += sessionStats.Length;
        resultStats[i] = newNode;

        result = resultStats;
        return true;
    }

    private PyStat[] GetSessionStats(IPySclReplacerContext ctx)
    {
        var sessionStats = ctx.SnowparkConnectSessionInitialization
                                .GetOrderedStatements()
                                .Select(stat => Py.SimpleStat([stat]))
                                .ToArray();
        // Clearing here keeps the next statement from emitting the same initialization again.
        ctx.SnowparkConnectSessionInitialization.Clear();
        return sessionStats;
    }
}
