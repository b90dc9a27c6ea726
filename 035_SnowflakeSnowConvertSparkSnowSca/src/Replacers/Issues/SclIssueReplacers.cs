/*
 * Attaches collected EWI comments to block statements, imports and template statements. On
 * entering a node, EnterNode pushes a fresh list onto ctx.EwiStack, and ExitNode pops it after the
 * node is transformed. Transform runs for every node, but it only rewrites a node when
 * context.CurrentEwiList is non-empty.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

public class SclBaseIssueEmitter<T> : SclIssueReplacer<T> where T : SclCompound, ISclCompound
{
    protected override void EnterNode(T node, PySclReplacerContext ctx)
    {
        var emptyList = new List<string>();
        ctx.EwiStack.Push(emptyList);
    }

    protected override bool ShouldTransform(T node, PySclReplacerContext context)
    {
        return true;
    }

    protected override bool Transform(T node, PySclReplacerContext context, T originalNode, out T result)
    {
        result = node;
        // With no EWIs collected, the node is returned unchanged; the transform still reports
        // success.
        if (context.CurrentEwiList.Count > 0)
        {
            result = node.AddCommentsToNode(context) as T;
        }
        return true;
    }

    protected override void ExitNode(T node, PySclReplacerContext ctx)
    {
        ctx.EwiStack.Pop();
    }
}

/// <summary>
/// Three exported emitters give each of these node kinds its own EWI list scope.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclBlockStatIssueEmitter : SclBaseIssueEmitter<SclBlockStat> {}

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclImportIssueEmitter : SclBaseIssueEmitter<SclImport> {}

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTemplateStatIssueEmitter : SclBaseIssueEmitter<SclTemplateStat> {}
