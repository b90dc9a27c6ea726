/*
 * Extends the shared dynamic SQL execute handling with T12-specific steps for each execution node.
 * EnterNode and ExitNode bracket a SYSEXECSQL call by setting and then clearing flags on the T12
 * context. The post-processing overrides read those flags, so they depend on running after
 * EnterNode and before ExitNode. Replacement post-processing adjusts DynamicSqlNotParsed
 * diagnostics and comments out executes whose variable was a removed primary-index target. It also
 * reports CTAS metadata left by TdSysExecSqlCtasBodyRewriter and then clears it.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDynamicSqlExecuteReplacer : DynamicSqlExecuteReplacer
{
    /// <summary>
    /// Compared case-insensitively with the last part of a dotted routine name, so lib.sysexecsql
    /// matches; an undotted routine name never matches.
    /// </summary>
    private const string SysExecSqlName = "SYSEXECSQL";

    [ImportingConstructor]
    public TdDynamicSqlExecuteReplacer(
        [Import(AllowDefault = true)] IEwiInformationService? ewiInformation = null,
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler? codeUnitStateHandler = null)
        : base(ewiInformation, codeUnitStateHandler)
    {
    }

    protected override void EnterNode(ISqlDynamicSqlExecution node, ToSnowContext ctx)
    {
        // Detect SYSEXECSQL before base.EnterNode() so the context flag is already set.
        if (ctx is T12ToSnowReplacerContext t12Ctx && IsSysExecSqlCall(node))
        {
            t12Ctx.IsInsideCallSysExecSql = true;
            // Records whether this call's dynamic text failed to parse; a node that is not an
            // ICompound counts as parsed.
            t12Ctx.CurrentSysExecSqlHasParsingError =
                node is ICompound cThis && cThis.HasDynamicSqlParsingError(ctx.ItemInstance);
        }

        base.EnterNode(node, ctx);
    }

    protected override void ExitNode(ISqlDynamicSqlExecution node, ToSnowContext ctx)
    {
        // The base exit runs while the flags are still set. Only then are they reset and the
        // pending CTAS metadata dropped, so nothing carries over to the next SYSEXECSQL call.
        base.ExitNode(node, ctx);

        if (ctx is T12ToSnowReplacerContext t12Ctx && IsSysExecSqlCall(node))
        {
            t12Ctx.IsInsideCallSysExecSql = false;
            t12Ctx.CurrentSysExecSqlHasParsingError = false;
            TdSysExecSqlCtasBodyRewriter.ClearPendingMetadata(t12Ctx);
        }
    }

    protected override void PostProcessReplacement(ISqlDynamicSqlExecution node, ICompound replacement, ToSnowContext ctx)
    {
        // Removal runs before disclosure, so an execute whose target was rewritten but whose text
        // was left untranslated still ends up with exactly one DynamicSqlNotParsed.
        RemoveStaleDynamicSqlNotParsed(node, replacement, ctx);
        DiscloseTextLeftUntranslated(node, replacement, ctx);

        if (ctx is not T12ToSnowReplacerContext t12Ctx)
        {
            return;
        }

        CommentExecuteWhenPrimaryIndexSourceWasRemoved(node, replacement, t12Ctx);

        // PostProcessResolvedBody skips the rewrite when parsing failed, so any pending metadata
        // is discarded here without reporting.
        if (t12Ctx.CurrentSysExecSqlHasParsingError)
        {
            TdSysExecSqlCtasBodyRewriter.ClearPendingMetadata(t12Ctx);
            return;
        }

        var ctasMetadata = t12Ctx.CurrentSysExecSqlCtasMetadata;
        if (ctasMetadata is null)
        {
            return;
        }

        // The metadata yields zero, one or two diagnostics: one naming the runtime object that was
        // created, and one for a removed non-unique primary index.
        if (ctasMetadata.RuntimeObjectName is not null)
        {
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.RuntimeObjectCreatedViaSysExecSql, CommentPos.Above,
                ctasMetadata.RuntimeObjectName);
        }

        if (ctasMetadata.RemovedNonUniquePrimaryIndex)
        {
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.DuplicatePrimaryIndexClauseRemoved, CommentPos.Above);
        }

        TdSysExecSqlCtasBodyRewriter.ClearPendingMetadata(t12Ctx);
    }

    protected override SqlExpr PostProcessResolvedBody(SqlExpr bodyExpr, ToSnowContext ctx)
    {
        if (ctx is T12ToSnowReplacerContext t12Ctx && t12Ctx.CurrentSysExecSqlHasParsingError)
        {
            return bodyExpr;
        }

        return TdSysExecSqlCtasBodyRewriter.RewriteResolvedBody(bodyExpr, ctx);
    }

    /// <summary>
    /// For dynamic <c>SqlExecuteBodyName</c> executes whose name is qualified, emits
    /// <c>TdProcedureTargetNotResolved</c> when the name cannot be resolved in the symbol table,
    /// so the assessment reflects the missing dependency.
    /// </summary>
    protected override void EmitMissingDependencyDiagnosticsIfNeeded(ISqlDynamicSqlExecution node, ICompound replacement, ToSnowContext ctx)
    {
        // Only EXECUTE with a plain name body is checked; CALL nodes and other execute bodies
        // produce no diagnostic.
        if (node is not SqlExecute { ExecuteBody: SqlExecuteBodyName executeBodyName })
        {
            return;
        }

        var flatName = SqlAstUtils.RecoverGraftedExecuteName(executeBodyName, ctx.CurrentFileLocator);

        // An unqualified name such as MyProc is skipped; only a dotted name such as db.MyProc is
        // looked up.
        if (string.IsNullOrEmpty(flatName) || !flatName.Contains('.'))
        {
            return;
        }

        if (ctx.SymbolResolver is null)
        {
            return;
        }

        // The diagnostic is added only when the lookup returns null, with the name quoted and
        // preceded by a space.
        if (SqlAstUtils.ResolveExecuteBodyNameSymbol(flatName, ctx.SymbolResolver) is not null)
        {
            return;
        }

        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.TdProcedureTargetNotResolved, CommentPos.Above,
            $" \"{flatName}\"");
    }

    private void CommentExecuteWhenPrimaryIndexSourceWasRemoved(ISqlDynamicSqlExecution node,
        ICompound replacement,
        T12ToSnowReplacerContext ctx)
    {
        var executedVariableName = ExecutedVariableName(node);

        // The whole replacement is commented out only when the executed variable is in
        // RemovedPrimaryIndexDynamicSqlTargets. Its DynamicSqlNotParsed is dropped first and
        // replaced by StaleDynamicSqlCommentedOut.
        if (string.IsNullOrEmpty(executedVariableName) ||
            !ctx.RemovedPrimaryIndexDynamicSqlTargets.Contains(executedVariableName))
        {
            return;
        }

        replacement.GetDecorationEwis(ctx.ItemInstance).RemoveAll(ewi =>
            ewi.IssueName == IssueName.DynamicSqlNotParsed);

        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.StaleDynamicSqlCommentedOut, CommentPos.Above);
        Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, replacement);
    }

    private static string ExecutedVariableName(ISqlDynamicSqlExecution node)
    {
        // For a CALL, the first argument that is a plain name is taken as the executed variable.
        // For an EXECUTE, the body name is used. Otherwise the result is the empty string, which
        // callers treat as no match.
        if (node is SqlCall { RoutineInvocation: { } routineInvocation } &&
            routineInvocation.ArgumentList.Value is { } arguments)
        {
            foreach (var argument in arguments.Arguments)
            {
                if (argument is SqlArgument sqlArgument && sqlArgument.Expr is ISqlName sqlName)
                {
                    return sqlName.GetName(NameFormat.Identifier);
                }
            }
        }

        if (node is SqlExecute { ExecuteBody: ISqlNamedElement executeBodyName })
        {
            return executeBodyName.GetName()?.GetName(NameFormat.Identifier) ?? string.Empty;
        }

        return string.Empty;
    }

    private void DiscloseTextLeftUntranslated(ISqlDynamicSqlExecution node,
        ICompound replacement,
        ToSnowContext ctx)
    {
        ICompound? sourceNode = node;
        if (sourceNode is null || !sourceNode.DynamicSqlTextLeftUntranslated(ctx.ItemInstance))
        {
            return;
        }

        // DynamicSqlNotParsed is added at most once; one already present on the replacement
        // suppresses another.
        var emitted = replacement.GetDecorationEwis(ctx.ItemInstance)
            .Exists(ewi => ewi.IssueName == IssueName.DynamicSqlNotParsed);
        if (emitted)
        {
            return;
        }

        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.DynamicSqlNotParsed);
    }

    private void RemoveStaleDynamicSqlNotParsed(ISqlDynamicSqlExecution node,
        ICompound replacement,
        ToSnowContext ctx)
    {
        if (ctx is not T12ToSnowReplacerContext t12Ctx || !ExecutesRewrittenTarget(node, t12Ctx))
        {
            return;
        }

        replacement.GetDecorationEwis(ctx.ItemInstance).RemoveAll(ewi =>
            ewi.IssueName == IssueName.DynamicSqlNotParsed);
    }

    private bool ExecutesRewrittenTarget(ISqlDynamicSqlExecution node, T12ToSnowReplacerContext ctx)
    {
        // Only CALL nodes are checked. Unlike ExecutedVariableName, every name argument is tested,
        // so any argument that is a rewritten target returns true.
        if (node is not SqlCall { RoutineInvocation: { } routineInvocation } ||
            routineInvocation.ArgumentList.Value is not { } arguments)
        {
            return false;
        }

        foreach (var argument in arguments.Arguments)
        {
            if (argument is SqlArgument { Expr: ISqlName sqlName } &&
                ctx.RewrittenDynamicSqlTargets.Contains(sqlName.GetName(NameFormat.Identifier)))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsSysExecSqlCall(ISqlDynamicSqlExecution node)
    {
        return node is SqlCall { RoutineInvocation.RoutineName: SqlDotName { Right: SqlSimpleName { Name.Text:
            var n } } }
               && n.Equals(SysExecSqlName, StringComparison.OrdinalIgnoreCase);
    }
}
