/*
 * Converts a T-SQL DELETE to Snowflake. Applicability, the after-children work and the core
 * rewrite are all handed to a shared DeleteStatementReplacer, and T-SQL-only steps are then
 * applied to its result. Those steps carry table-type reference diagnostics over, flag full joins
 * and OPTION (LABEL) hints, turn TOP into a key filter or a table rewrite, and prepare an OUTPUT
 * capture INSERT. The OUTPUT step needs a claim flag that is already set on the shared context. It
 * leaves the built INSERT in PreparedDeleteOutputCapture for a statement handler to emit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDeleteReplacer : TSqlTopLevelQueryReplaceAstDelegate<TSqlDelete, SqlCompound, DeleteContextStruct>
{
    private readonly DeleteStatementReplacer deleteStatementReplacer;
    private readonly ITSqlDeleteOutputCapture outputCapture;
    private readonly ITSqlTableTypeVariableLowering tableTypeVariableLowering;

    [ImportingConstructor]
    public TSqlDeleteReplacer(
        DeleteStatementReplacer deleteStatementReplacer,
        ITSqlDeleteOutputCapture outputCapture,
        ITSqlTableTypeVariableLowering tableTypeVariableLowering)
    {
        this.deleteStatementReplacer = deleteStatementReplacer;
        this.outputCapture = outputCapture;
        this.tableTypeVariableLowering = tableTypeVariableLowering;
    }

    /// <summary>
    /// Both optional collaborators stay null here. ReplaceTopLevel then adds no OUTPUT capture and
    /// no EWI for an OUTPUT clause, and it reports no refused table-type references.
    /// </summary>
    public TSqlDeleteReplacer(
        DeleteStatementReplacer deleteStatementReplacer)
    {
        this.deleteStatementReplacer = deleteStatementReplacer;
        this.outputCapture = null;
        this.tableTypeVariableLowering = null;
    }

    protected override bool IsApplicable(TSqlDelete node, TSqlToSnowContext context, out DeleteContextStruct localCtx) => deleteStatementReplacer.IsApplicable(node, context, out localCtx);

    protected override void BeforeChildren(TSqlDelete node, TSqlToSnowContext ctx, ref DeleteContextStruct localCtx)
    {
        // This is set before the base call, so the flag is already in the local context when
        // ReplaceTopLevel reads it.
        localCtx.HasOptionLabelHint =
            node.OptionClause.HasValue
            && TSqlOptionLabelDetector.HasLabelHint(node.OptionClause.Value);
        base.BeforeChildren(node, ctx, ref localCtx);
    }

    protected override void AfterChildren(TSqlDelete node, TSqlToSnowContext ctx, ref DeleteContextStruct localCtx)
        => deleteStatementReplacer.AfterChildren(node, ctx, ref localCtx);

    protected override bool ReplaceTopLevel(TSqlDelete node, TSqlToSnowContext ctx, ref DeleteContextStruct localCtx, out SqlCompound result)
    {
        // The schema applied is the symbol resolver's default schema, or null when the context has
        // no resolver.
        bool bResult = deleteStatementReplacer.ReplaceScope(node, ctx, ref localCtx, out result
            , appliedSchema: ctx.SymbolResolver?.DefaultSchema);

        // The name is read from the node as it was before replacement. It is null when that node
        // is not a TSqlDelete or has no table name.
        var sourceTargetName = GetSourceTargetName((ctx as Zenletia.Common.Tools.ReplaceState)?.OriginalNode as TSqlDelete);
        TSqlTableTypeReferenceReporting.CarryOverReferenceDiagnostic(result, sourceTargetName, EwiProcessor, ctx);
        tableTypeVariableLowering?.ReportRefusedReference(result, sourceTargetName, EwiProcessor, ctx);

        if (localCtx.ContainsFullJoin)
            EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.MergeStatementWithNoMatch);

        // The T-SQL OPTION (LABEL = ...) hint is flagged.
        if (localCtx.HasOptionLabelHint)
            EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.UnsupportedOptionLabel);

        // TOP runs before OUTPUT, so the capture is built from whatever ApplyTopRowLimit left in
        // result. After a table rewrite, result may no longer be an SfDelete, and the OUTPUT
        // clause then only gets an EWI.
        if (node.TopClause.HasValue)
            ApplyTopRowLimit(node, ctx, ref result);

        // OUTPUT is handled through a separate capture INSERT when one can be built.
        if (node.OutputClause.HasValue && outputCapture is not null)
            ApplyOutputClause(node, ctx, result, outputCapture);

        // The T-SQL steps above never change the success flag from the shared replacer.
        return bResult;
    }

    private void ApplyOutputClause(TSqlDelete node, TSqlToSnowContext ctx,
        SqlCompound result, ITSqlDeleteOutputCapture outputCapture)
    {
        // The flag is read and then cleared before the build, so a failed build still uses up the
        // claim.
        var claimed = ctx.DeleteOutputCaptureClaimed;
        // The claim is consumed here; a built capture is taken by TSqlDeleteOutputCaptureReplacer.
        ctx.DeleteOutputCaptureClaimed = false;

        // All of the following must hold: a claim was made, the result is an SfDelete, the
        // original node is a TSqlDelete, and BuildCapture returns an INSERT.
        if (claimed && result is SfDelete sdelete
            && ctx.OriginalNode is TSqlDelete sourceDelete
            && outputCapture.BuildCapture(sourceDelete, sdelete, ctx) is { } captureInsert)
        {
            ctx.PreparedDeleteOutputCapture = captureInsert;
        }
        else
        {
            // If any one of those conditions fails, the OUTPUT clause is flagged on the result
            // instead.
            EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.OutParameter, args: new[] { "OUTPUT CLAUSE" });
        }
    }

    private void ApplyTopRowLimit(TSqlDelete node, TSqlToSnowContext ctx, ref SqlCompound result)
    {
        // The key columns come from decorations on the source item. Null means no key information,
        // and the limit cannot be scoped.
        List<string> topKeyColumns = TSqlDecorations.GetDmlTopKeyColumns(node, ctx.ItemInstance);
        if (topKeyColumns == null
            || result is not SfDelete sfDelete
            || sfDelete.From.Tables.First is not SqlTableOrQueryFactor { TableOrQuery: SqlName targetName })
        {
            // No named target table to scope the row limit to.
            EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.OutParameter, args: new[] { "TOP CLAUSE" });
            // In this case the result is only decorated and stays as it was built.
            return;
        }

        // This is null when the converted DELETE has no WHERE clause.
        var sourceWhereExpr = sfDelete.Where.Value?.Condition;
        var rewrite = TSqlTopRewriteUtils.ResolveRowLimitRewrite(topKeyColumns,
            TSqlDecorations.GetDmlTopRowIdentityInferred(node, ctx.ItemInstance),
            node.TopClause.Value.Expression, targetName, sourceWhereExpr);

        // A row limit that cannot be expressed as a key filter rewrites the table.
        if (rewrite.RequiresTableRewrite)
        {
            // The whole result is replaced by a rewrite of the target table, using the resolved
            // row count and the original WHERE condition.
            result = TSqlTopTableRewriteUtils.BuildDeleteRewrite(targetName, sourceWhereExpr, rewrite.RowCount);
            EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.TopOrderRewriteStaleLoss, args: new[] { targetName.GetName(NameFormat.Identifier) });
            return;
        }

        if (rewrite.KeyFilterPredicate is { } filter)
        {
            // Only the WHERE clause is replaced, by the key filter. If the rewrite yields neither
            // a table rewrite nor a filter, the result stays unchanged.
            result = sfDelete.Copy(where: Sql.WhereClause(filter), trackerTokenSource: ctx);
        }
    }

    private static ISqlName GetSourceTargetName(TSqlDelete sourceDelete)
    {
        // A missing node or a missing table name both give null, which the reporting calls receive
        // as is.
        if (sourceDelete is null || !sourceDelete.TableName.HasValue)
            return null;
        return sourceDelete.TableName.Value;
    }
}
