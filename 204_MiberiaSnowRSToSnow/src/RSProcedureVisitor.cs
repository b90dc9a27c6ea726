/*
 * Decorates each CREATE PROCEDURE node using per-procedure state kept in the shared pre-process
 * context. BeforeChildren resets the flags, counters and refcursor collections. Other pre-passes
 * in this project fill that state while IsInsideProcedure is true, such as the transaction-control
 * counter and the refcursor-out names and declarations. AfterChildren then reads it to decorate
 * the procedure, its NONATOMIC option, its compound body and matching refcursor declarations, and
 * it clears the refcursor collections again.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;
using Miberia.Snow.RSToSnow;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSProcedureVisitor : BaseSearchAstDelegate<SqlCreateProcedure, RSToSnowPreProcessContext>
{
    protected override void BeforeChildren(SqlCreateProcedure node, RSToSnowPreProcessContext ctx)
    {
        // The refcursor and transaction-control pre-passes do nothing unless this flag is set.
        ctx.IsInsideProcedure = true;
        ctx.IsInsideCursor = false;
        // The refcursor rename pre-pass appends this counter, so a refcursor named cur used in the
        // first cursor becomes cur_Resultset_1.
        ctx.RefCursorUsageCount = 1;
        ctx.TransactionControlStatCount = 0;
        ctx.ContainsTransactionStart = false;
        ctx.NonAtomicOption = null;
        ctx.ContainsDdls = false;
        ctx.ContainsParenthesizedCtas = false;
        ctx.IsNonAtomicProcedure = false;
        ctx.HasExceptionHandler = false;
        ctx.RefcursorOutArgVariableNames.Clear();
        ctx.RefcursorDeclareNodes.Clear();
    }

    protected override void AfterChildren(SqlCreateProcedure node, RSToSnowPreProcessContext ctx)
    {
        // Cleared so that calls and declarations after the procedure are no longer collected.
        ctx.IsInsideProcedure = false;
        if (ctx.HasExceptionHandler)
        {
            RSDecorations.SetHasExceptionHandler(node, ctx.ItemInstance);
            if (ctx.IsNonAtomicProcedure)
            {
                // A non-atomic procedure with an exception handler also needs the
                // empty-table-return decoration.
                RSDecorations.SetRequiresExceptionHandlerEmptyTableReturn(node, ctx.ItemInstance);
            }
        }

        if (ctx.ContainsTransactionStart)
        {
            var nonAtomic = ctx.NonAtomicOption;
            // A transaction start is recorded only on the NONATOMIC option node, so nothing is
            // recorded when the option is absent.
            if (nonAtomic is not null)
            {
                RSDecorations.SetContainsTransactionStart(nonAtomic, ctx.ItemInstance);
            }
        }

        if (ctx.ContainsParenthesizedCtas)
        {
            RSDecorations.SetParenthesizedCtasProcedure(node, ctx.ItemInstance);
        }

        // In an atomic procedure, any counted TCL statement wraps the body in BEGIN and COMMIT.
        // The count is stored after DecorateCompoundBody, so an appended COMMIT is included. For
        // example, 2 counted statements where the body does not end in TCL store 3.
        if (ctx is not null && ctx.TransactionControlStatCount > 0 && !ctx.IsNonAtomicProcedure)
        {
            var compoundBody = GetCompoundBody(node.RoutineBody);
            DecorateCompoundBody(compoundBody, ctx);
            var procedureName = node.SchemaQualifiedRoutineName.GetName(NameFormat.SimpleQualified);
            // The dictionary works as a set of names, and TryAdd keeps a name that is already
            // present.
            ctx.ProceduresWithTransactionControlStatements.TryAdd(procedureName, 0);
            Decorations.SetDecorationCountOfTransactionControlStatements(node, ctx.ItemInstance, ctx.TransactionControlStatCount);
        }
        else if (ctx is not null && ctx.ContainsTransactionStart && ctx.IsNonAtomicProcedure)
        {
            // A non-atomic procedure that starts a transaction gets only a closing COMMIT, never a
            // leading BEGIN.
            DecorateNonatomicTransactionBoundary(GetCompoundBody(node.RoutineBody), ctx);
        }

        // Runs for every procedure, whichever branch ran above.
        DecorateRefcursorOutArgDeclarations(ctx);
    }

    /// <summary>
    /// Returns the first dollar-quoted statement that wraps a compound block. It returns null for
    /// any other body shape or when no such statement exists.
    /// </summary>
    private SqlCompoundStat? GetCompoundBody(SqlRoutineBody routineBody)
    {
        return
            (((((routineBody as SqlRoutineBodyDefinition)?.RoutineOptions) as SqlRoutineBodyDollarQuote)?
            .Statements.FirstOrDefault(stat => (stat as RSStat) is RSStat { Stat: SqlCompoundStat })) as RSStat)?.Stat as SqlCompoundStat;
    }

    /// <summary>
    /// Decorates only names that appear both as a refcursor-out call argument and as a refcursor
    /// declaration. Matching at the end lets a call come before or after its DECLARE.
    /// </summary>
    private void DecorateRefcursorOutArgDeclarations(RSToSnowPreProcessContext ctx)
    {
        foreach (var argumentName in ctx.RefcursorOutArgVariableNames)
        {
            if (ctx.RefcursorDeclareNodes.TryGetValue(argumentName, out var declareNode))
            {
                RSDecorations.SetRefcursorOutArgDeclare(declareNode, ctx.ItemInstance);
            }
        }

        ctx.RefcursorOutArgVariableNames.Clear();
        ctx.RefcursorDeclareNodes.Clear();
    }

    private void DecorateCompoundBody(SqlCompoundStat compoundBody, RSToSnowPreProcessContext ctx)
    {
        if (compoundBody is null)
        {
            return;
        }

        Decorations.SetDecorationInsertBeginTransactionAsFirstStat(compoundBody, ctx.ItemInstance);
        // If the body already ends in COMMIT, ROLLBACK or TRUNCATE, no COMMIT is appended and the
        // count is left unchanged.
        if ((compoundBody.Statements.Last as RSStat) is not { Stat: ISqlTcl })
        {
            ctx.TransactionControlStatCount++;
            Decorations.SetDecorationInsertCommitAsLastStat(compoundBody, ctx.ItemInstance);
        }
    }

    private void DecorateNonatomicTransactionBoundary(SqlCompoundStat? compoundBody, RSToSnowPreProcessContext ctx)
    {
        if (compoundBody is null ||
            (compoundBody.Statements.Last as RSStat) is { Stat: ISqlTcl })
        {
            return;
        }

        Decorations.SetDecorationInsertCommitAsLastStat(compoundBody, ctx.ItemInstance);
    }
}
