/*
 * Rewrites a T-SQL EXECUTE of a procedure into a CALL for Snowflake. IsApplicable resolves the
 * executed procedure, through the synonym manager or else as a built-in reached over a linked
 * server, and stores the symbol and source name in the per-node ExecuteProcedureContext that
 * BeforeChildren and NewNode read later. BeforeChildren marks built-in procedures without a
 * signature as unsupported with an EWI before the children are visited. NewNode keeps EXEC
 * @variable and those built-ins as they are; otherwise it builds the CALL and attaches binding,
 * result-set, cursor and return-contract decorations. Under an INSERT ... EXEC it hands the CALL
 * over through a decoration instead.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.AgentJob;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable.Interfaces;
using Context = Miberia.Snow.TSqlToSnow.TSqlToSnowContext;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlExecuteProcedureReplacer :
    TSqlSingleReplaceAstDelegate<SqlExecute, SqlQuery, Context, ExecuteProcedureContext>
{
    private const string ExecuteProcedureNameVar = "EXECUTE VARIABLE WITH PROCEDURE NAME";

    /// <summary>
    /// Imported with AllowDefault, so composition succeeds even when no implementation is exported.
    /// </summary>
    private readonly ITSqlDynamicSqlUsagesHelper TSqlDynamicSqlUsagesHelper;
    private readonly TSqlExecuteProcedureUtilities executeProcedureUtilities;
    private readonly Synonyms.ITSqlSynonymTransformerManager synonymTransformer;

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <inheritdoc />
    [ImportingConstructor]
    public TSqlExecuteProcedureReplacer(
        [Import(AllowDefault = true)] ITSqlDynamicSqlUsagesHelper tSqlDynamicSqlUsagesHelper,
        TSqlExecuteProcedureUtilities executeProcedureUtilities,
        Synonyms.ITSqlSynonymTransformerManager synonymTransformer)
    {
        TSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
        this.executeProcedureUtilities = executeProcedureUtilities;
        this.synonymTransformer = synonymTransformer;
    }

    protected override bool IsApplicable(SqlExecute node, Context context, out ExecuteProcedureContext localCtx)
    {
        // localCtx starts from default, so OutputCursors is set to an empty collection before any
        // early return; NewNode later passes that collection to SetOutputCursorParameterNames.
        localCtx = default;
        var body = node.ExecuteBody as TSqlExecuteBody;
        var name = body?.ModuleName.Name;
        localCtx.OutputCursors = [];

        if (body != null)
        {
            // The synonym-aware lookup is tried first; only when it yields null is a linked-server
            // built-in without a signature considered.
            localCtx.ProcedureSymbol =
                synonymTransformer.ResolveExecutedProcedure(body, context.SymbolResolver)
                ?? ResolveLinkedServerBuiltInWithoutSignature(body, context);
        }

        localCtx.SourceProcedureName = body?.ModuleName.Name.GetName(NameFormat.All);

        // A numbered procedure that has a renamed version is not handled here, and neither is a
        // call that TSqlMsReplRaiseErrorCall can convert.
        if (body != null && TSqlNumberedProcedure.TryGetRenamedVersion(
                body.ModuleName, out _))
            return false;

        if (TSqlMsReplRaiseErrorCall.IsConvertible(node, context))
            return false;

        // Applies when a procedure symbol was resolved or the name is a variable, and never while
        // already inside an EXEC; an unresolved plain name is left alone.
        return (localCtx.ProcedureSymbol != null || name is TSqlAtName) && !context.IsInsideExec;
    }

    protected override void BeforeChildren(SqlExecute node, Context ctx, ref ExecuteProcedureContext localCtx)
    {
        // This runs before the children are visited, so the EWI is attached to the untouched call;
        // the base call at the end runs for every node.
        if (TSqlBuiltInProcedureSignatures.IsBuiltInWithoutSignature(
                localCtx.ProcedureSymbol, localCtx.SourceProcedureName))
        {
            var body = (TSqlExecuteBody)node.ExecuteBody;
            var issue = IssueName.SqlxSPReplacedByBuiltInSP;
            var bodyName = body.ModuleName.Name.GetName(NameFormat.All);

            // For a linked-server name the EWI shows the name as written, and the qualified name
            // is removed from the missing-object list because the call is reported as a built-in
            // instead.
            if (TSqlLinkedServerObjectName.TryGetRemoteProcedureName(body.ModuleName.Name,
                    out _))
            {
                bodyName = TSqlLinkedServerObjectName.GetWrittenName(body.ModuleName.Name);
                TSqlMissingObjectNameRemover.RemoveQualifiedNameFromMissingObjects(node, ctx,
                    body.ModuleName.Name);
            }

            // When the call is recognized as an agent job procedure call, the issue becomes
            // SqlAgentNotMigrated and the job procedure name replaces the body name.
            if (TSqlAgentJobIdCallInProcedure.TryGetProcedureName(node, ctx, out var jobProcedureName))
            {
                issue = IssueName.SqlAgentNotMigrated;
                bodyName = jobProcedureName;
            }

            TSqlBuiltInProcedureHandling.KeepUnsupported(node, ctx, EwiProcessor, issue, bodyName);
        }

        base.BeforeChildren(node, ctx, ref localCtx);
    }

    /// <summary>
    /// Maps a linked-server remote procedure name to its system-procedure form and returns the
    /// symbol only when it is a built-in without a signature; a local name or any other symbol
    /// yields null.
    /// </summary>
    private static IProcedureSymbol ResolveLinkedServerBuiltInWithoutSignature(
        TSqlExecuteBody body, Context context)
    {
        if (!TSqlLinkedServerObjectName.TryGetRemoteProcedureName(body.ModuleName.Name,
                out var remoteProcedureName))
            return null;

        var physicalBuiltInName = TSqlBuiltInProcedureSignatures.AsRemoteSystemProcedureName(
            remoteProcedureName);
        var symbol = context.SymbolResolver.GetSymbol<IProcedureSymbol>(physicalBuiltInName);
        return TSqlBuiltInProcedureSignatures.IsBuiltInWithoutSignature(
            symbol, remoteProcedureName)
            ? symbol
            : null;
    }

    /// <summary>
    /// Adds a BindingNotEstablished EWI above the CALL unless the callee declaration is unique and
    /// the DEFAULT keyword arguments can be rendered, or a dynamic call binding is established for
    /// the emitted argument count.
    /// </summary>
    private void MarkCallWhoseBindingIsNotEstablished(
        SqlQuery callStatement,
        SqlExecute node,
        TSqlExecuteBody body,
        ExecuteProcedureContext localCtx,
        int emittedArgumentCount,
        Context ctx)
    {
        if (TSqlDecorations.IsCalleeDeclarationUnique(node, ctx.ItemInstance)
            && TSqlExecuteProcedureUtilities.AreDefaultKeywordArgumentsRenderable(
                body.Parameters, localCtx.ProcedureSymbol, ctx))
            return;

        if (TSqlArgumentFreeCall.IsDynamicCallBindingEstablished(body, emittedArgumentCount, ctx))
            return;

        EwiProcessor.AddEwiDecoration(
            callStatement, ctx, IssueName.BindingNotEstablished, CommentPos.Above,
            body.ModuleName.Name.GetName(NameFormat.All));
    }

    /// <summary>
    /// True only when no result sets are expected inside the procedure, the callee symbol is known
    /// to send none, and the callee declaration is unique; NewNode then skips commenting out the
    /// EXECUTE clause.
    /// </summary>
    private static bool IsResultSetsNoneOfSilentCallee(
        SqlExecute node,
        SqlExecute originalNode,
        ExecuteProcedureContext localCtx,
        Context ctx)
    {
        return TSqlExecuteProcedureUtilities.IsResultSetsNoneInsideProcedure(node, ctx)
            && localCtx.ProcedureSymbol is ITSqlProcedureSymbol tsqlSymbol
            && tsqlSymbol.IsKnownToSendNoResultSet
            && TSqlDecorations.IsCalleeDeclarationUnique(originalNode, ctx.ItemInstance);
    }

    protected override SqlQuery NewNode(SqlExecute node, Context ctx, ref ExecuteProcedureContext localCtx)
    {
        // The original node supplies the source parameters and the decorations that are checked;
        // node is the version after its children were transformed, and its parameters and module
        // name are the ones emitted.
        var originalNode = (SqlExecute)ctx.OriginalNode;
        var body = (TSqlExecuteBody)originalNode.ExecuteBody;
        var newBody = (TSqlExecuteBody)node.ExecuteBody;
        var moduleName = newBody.ModuleName.Name;

        // EXEC @variable cannot become a CALL, so the node is returned as is with a dynamic SQL
        // warning and an EWI.
        if (moduleName is TSqlAtName)
        {
            TSqlDynamicSqlUsagesHelper.AddWarning(node, ctx);
            EwiProcessor.AddEwiDecoration(
                node, ctx, IssueName.SqlxStructureNotSupported, CommentPos.Right, ExecuteProcedureNameVar);
            return node;
        }

        // These built-ins were already marked as unsupported in BeforeChildren and stay unchanged.
        if (TSqlBuiltInProcedureSignatures.IsBuiltInWithoutSignature(
                localCtx.ProcedureSymbol, localCtx.SourceProcedureName))
        {
            return node;
        }

        var argumentList = executeProcedureUtilities.ObtainArgumentList(
            body.Parameters, localCtx, ctx, newBody.Parameters);
        // The module name is rewritten by the name provider for called routines before CALL
        // name(arguments) is built.
        var transformedModuleName = TSqlNameProvider.ForCalledRoutineName(ctx, moduleName).GetNewName(moduleName);
        var call = Sql.Call(Sql.RoutineInvocation(transformedModuleName, Sql.ArgumentList(argumentList)));
        // Binding is checked against originalNode and the number of emitted arguments; for
        // example, a call that emits 2 arguments is checked for a binding with 2.
        MarkCallWhoseBindingIsNotEstablished(call, originalNode, body, localCtx, argumentList.Count, ctx);
        if (!IsResultSetsNoneOfSilentCallee(node, originalNode, localCtx, ctx))
            call = TSqlExecuteProcedureUtilities.CommentOutWithExecuteClause(call, node, ref ctx);

        TSqlDynamicSqlUsagesHelper.AddWarning(call, ctx);

        TSqlDecorations.SetOutputCursorParameterNames(call, localCtx.OutputCursors, ctx.ItemInstance);

        if (TSqlDynamicProcedureCallUtilities.HasConflictingDynamicReturnContract(
                localCtx.ProcedureSymbol, ctx.SymbolResolver))
        {
            TSqlDecorations.MarkConflictingProcedureCallReturnContract(call, ctx.ItemInstance);
        }

        if (TSqlDecorations.IsCapturedProcedureResultSet(originalNode, ctx.ItemInstance))
        {
            TSqlDecorations.MarkCapturedProcedureResultSet(call, ctx.ItemInstance);
        }

        // Under INSERT ... EXEC the EXECUTE node stays in the tree and the built CALL is stored on
        // it as a decoration; everywhere else the CALL replaces the node.
        if (ctx.Parent is TSqlInsertIntoExecute)
        {
            TSqlDecorations.SetTransformedCallForInsertExec(node, call, ctx.ItemInstance);
            return node;
        }

        return call;
    }
}
