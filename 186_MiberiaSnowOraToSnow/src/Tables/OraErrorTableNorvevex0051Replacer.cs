/*
 * Adds the ErrorTableDdlWithDmlCompanion issue above a CREATE TABLE of a recognized error table,
 * keeping the statement itself unchanged. IsApplicable checks three cases in order, using the
 * pending error-table registry first and the error-table name registry last. Unlike the
 * comment-out replacer, it lets the children be visited.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Decorates the CREATE TABLE of an error-logging table that is kept, rather than commented out,
/// with the error-table issue.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraErrorTableNorvevex0051Replacer : SqlWithTerminationReplacer<IScriptStatWithTermination>
{
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableNorvevex0051Replacer(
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
        var createTable = node.GetStat() as SqlCreateTable;
        if (createTable == null || createTable.IsError)
            return false;

        var unqualifiedName = OraErrorTableDetector.GetUnqualifiedName(createTable);
        if (string.IsNullOrEmpty(unqualifiedName))
            return false;

        // When the table is both a LOG ERRORS reference and a DML target, the issue is added
        // unless the table is only written by inserts and never read outside a union.
        if (pendingRegistry.HasLogErrorsRef(unqualifiedName)
            && pendingRegistry.HasDmlTarget(unqualifiedName))
        {
            return !pendingRegistry.IsInsertOnlyWriter(unqualifiedName)
                   || pendingRegistry.HasNonUnionRead(unqualifiedName);
        }

        // For the remaining pending names, the issue is added when either the LOG ERRORS reference
        // or the DML reference is missing. So the names the comment-out replacer acts on (both
        // references, no DML target) are not decorated here.
        if (pendingRegistry.IsPending(unqualifiedName))
        {
            return !pendingRegistry.HasLogErrorsRef(unqualifiedName)
                   || !pendingRegistry.HasDmlRef(unqualifiedName);
        }

        // For names that are not pending, the issue applies only when the error-table registry
        // recognizes the name and reports no base table for it.
        var tableSymbol = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(unqualifiedName);
        return errorTableRegistry.TryGetBaseTable(tableSymbol, unqualifiedName, out var baseTable)
               && baseTable == null;
    }

    /// <summary>
    /// Left empty so the table's children are still visited.
    /// </summary>
    protected override void BeforeChildren(IScriptStatWithTermination node, ToSnowContext ctx)
    {
    }

    protected override IScriptStatWithTermination NewNode(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        // Only the decoration is added, with no base table, and the node is returned as is.
        EwiProcessor.AddEwiDecoration(node, ctx,
            IssueName.ErrorTableDdlWithDmlCompanion,
            CommentPos.Above);

        return node;
    }
}
