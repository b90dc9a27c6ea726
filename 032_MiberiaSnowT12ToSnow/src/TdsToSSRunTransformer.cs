namespace Miberia.Snow.T12ToSnow;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Lineage;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSRunTransformer :
    TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
{
    // Single source of truth for the two emission modes. Adding a new TdsRunResolutionKind
    // without updating this dictionary surfaces as the catch-all exception below rather than
    // silently falling through to the wrong overload.
    private static readonly System.Collections.Generic.IReadOnlyDictionary<TdsRunResolutionKind, IssueName> CommentOutIssues =
        new Dictionary<TdsRunResolutionKind, IssueName>
        {
            [TdsRunResolutionKind.SkipClause] = IssueName.RunSkipClause,
            [TdsRunResolutionKind.LogonNotRequired] = IssueName.LogonNotRequired,
            [TdsRunResolutionKind.Checkpoint] = IssueName.RunRestartCheckpoint,
            [TdsRunResolutionKind.MissingFile] = IssueName.RunDynamicDispatch,
            [TdsRunResolutionKind.UnresolvableVariable] = IssueName.RunDynamicDispatch,
            [TdsRunResolutionKind.Empty] = IssueName.RunDynamicDispatch,
        };

    public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Medium;

    /// <summary>
    /// Children are skipped because Transform rebuilds the whole RUN statement from its resolution;
    /// visiting them would emit the inner nodes a second time.
    /// </summary>
    protected override void BeforeChildren(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
    {
        return delegator?.Statement is TdsRun;
    }

    protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        TdsRun run = (TdsRun)node.Statement;
        // Value is read without a check, so a resolution decoration must already be present on
        // every RUN statement reaching this point.
        TdsRunResolution resolution = TdsRunDecorations.GetTdsRunResolution(run, ctx.ItemInstance).Value;

        switch (resolution.Kind)
        {
            // Only this kind produces executable output; every other kind ends up commented out.
            case TdsRunResolutionKind.Resolved:
                EmitExecuteImmediateFrom(node, resolution, target, ctx);
                break;
            default:
                // Several kinds share the dynamic-dispatch issue, so the dictionary maps many
                // kinds to one issue rather than one to one.
                if (CommentOutIssues.TryGetValue(resolution.Kind, out IssueName issueName))
                {
                    EmitCommentOutEwi(node, target, ctx, issueName);
                    break;
                }

                // Reached only for a kind present in neither the switch nor the dictionary, so a
                // new kind fails loudly instead of being dropped.
                throw new InvalidOperationException(
                    $"Unhandled {nameof(TdsRunResolutionKind)} value '{resolution.Kind}' in {nameof(TdsToSSRunTransformer)}.");
        }
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Chained or analyzable <c>.RUN FILE</c>: emits
    /// <code>EXECUTE IMMEDIATE FROM @sc_run_stage/&lt;basename&gt;;</code>
    /// with an executed-script EWI decoration, plus a chained-script EWI when chained. Other
    /// resolutions are handled by the comment-out EWI path.
    /// </summary>
    private void EmitExecuteImmediateFrom(
        TdsStatementSColon node,
        TdsRunResolution resolution,
        IBuilderSlot target,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // The stage path is built as plain text, so a basename of "load.sql" yields the single
        // identifier @sc_run_stage/load.sql.
        SqlSimpleName scRunName = Sql.SimpleName(
            Sql.Ident("@sc_run_stage/" + resolution.OutputBasename));
        SfExecuteImmediateFromBody execBody = Sf.ExecuteImmediateFromBody(scRunName);
        SqlExecute execute = Sql.Execute(Sql.ExecuteImmediate(), execBody);

        // Wrapped as a warehouse statement so the issue decorations below can attach to it.
        SfStat execStat = Sf.Stat(execute, true);

        EwiProcessor.AddEwiDecoration(execStat, node, ctx, IssueName.ExecuteScriptFileProcessed);
        // A chained script gets a second issue on top of the executed-script one; both stay on the
        // same statement.
        if (resolution.IsChained)
        {
            EwiProcessor.AddEwiDecoration(execStat, node, ctx, IssueName.RunChainedScript);
        }

        TargetUtils.Add(target, execStat);
        node.MarkTransformation(ctx, AssessmentStatus.Migrated, overrideDecoration: true);
    }

    /// <summary>
    /// Skip-clause, logon, missing-file, unresolvable-var, checkpoint, and empty-run paths:
    /// comment out the RUN statement as SQL and attach a commented-out EWI so the team sees
    /// why the script is missing logic.
    /// </summary>
    private void EmitCommentOutEwi(
        TdsStatementSColon node,
        IBuilderSlot target,
        T12ScriptsToSnowTransformerContext ctx,
        IssueName issueName)
    {
        ISqlStatement sqlStat = NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(
            node,
            node,
            ctx,
            issueName);
        TargetUtils.Add(target, sqlStat);
        // Marked completed even though the logic is commented out, since the warning attached
        // above records what is missing.
        node.MarkTransformation(ctx, AssessmentStatus.Migrated, overrideDecoration: true);
    }
}
