/*
 * Comments out the CREATE TABLE of a table that the pending error-table registry has seen
 * referenced both by LOG ERRORS and by DML, but never as a DML target or view candidate.
 * IsApplicable decides this purely from the unqualified table name and what pendingRegistry holds
 * at that point. NewNode then attaches the ErrorTableDdlWithDmlCommentedOut issue above the
 * statement, naming the base table when errorTableRegistry knows it. The statement is only marked
 * and commented out when that issue is configured as neither a warning nor an error.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Comments out the CREATE TABLE of an error-logging table that is referenced by LOG ERRORS and by DML,
/// but is neither a DML target nor a view candidate, and decorates it with the error-table issue.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraErrorTableCommentOutReplacer : SqlWithTerminationReplacer<IScriptStatWithTermination>
{
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableCommentOutReplacer(
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
        [Import(AllowDefault = false)] IEwiInformationService ewiInformationService,
        ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
        : base(codeUnitStateHandler, ewiInformationService)
    {
        this.errorTableRegistry = errorTableRegistry;
        this.pendingRegistry = pendingRegistry;
    }

    protected override ICompound GetStatement(IScriptStatWithTermination node)
    {
        return node.GetStat();
    }

    protected override bool IsApplicable(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        // Statements that are not CREATE TABLE, or that failed to parse, are left alone.
        var createTable = node.GetStat() as SqlCreateTable;
        if (createTable == null || createTable.IsError)
        {
            return false;
        }

        var unqualifiedName = OraErrorTableDetector.GetUnqualifiedName(createTable);
        // All four conditions must hold. A name that is also written to by DML, or that is a view
        // candidate, stays as it is.
        return !string.IsNullOrEmpty(unqualifiedName)
               && pendingRegistry.HasLogErrorsRef(unqualifiedName)
               && pendingRegistry.HasDmlRef(unqualifiedName)
               && !pendingRegistry.HasDmlTarget(unqualifiedName)
               && !pendingRegistry.IsViewCandidate(unqualifiedName);
    }

    protected override void BeforeChildren(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        // The statement's children are not visited, so nothing inside the table definition is
        // transformed.
        ctx.Visitor.SkipChildren();
    }

    protected override IScriptStatWithTermination NewNode(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        var createTable = (SqlCreateTable)node.GetStat();
        var tableName = OraErrorTableDetector.GetUnqualifiedName(createTable);
        // With no symbol resolver the symbol is null, and the lookup goes by name only. The
        // TryGetBaseTable result is ignored, and whatever baseTable it leaves is passed to the
        // decoration.
        var tableSymbol = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(tableName);
        errorTableRegistry.TryGetBaseTable(tableSymbol, tableName, out var baseTable);

        EwiProcessor.AddEwiDecoration(node, ctx,
            IssueName.ErrorTableDdlWithDmlCommentedOut,
            CommentPos.Above,
            baseTable);

        // When the issue is configured as a warning or an error, only the decoration is added and
        // the DDL stays active.
        if (!EwiInformationService.IsWarning(IssueName.ErrorTableDdlWithDmlCommentedOut) &&
            !EwiInformationService.IsError(IssueName.ErrorTableDdlWithDmlCommentedOut))
        {
            // The status is EmbeddedNotSupported when the context asks for embedded marking, and
            // NotSupported otherwise.
            var status = ctx != null && ((IEwiProcessorContext)ctx).ShouldMarkWithEmbeddedStatus
                ? AssessmentStatus.EmbeddedNotSupported
                : AssessmentStatus.NotSupported;
            ctx.OriginalNode.MarkTransformation(ctx, status, true, true);
            PrettyPrinter.CommentOut(ctx.ItemInstance, node, default(ImmutableArray<string>));
        }

        // The same node is returned. The change lives in its decoration and comment-out state.
        return node;
    }
}
