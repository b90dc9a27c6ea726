using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Records, on each session-global <c>@@ROWCOUNT</c> read, what kind of statement precedes it:
///     a convertible <c>SELECT ... INTO</c> (also when the read is the condition of a <c>WHILE</c>
///     that follows one), a simple assignment, or a statement that resets the row count.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlRowCountAfterSelectIntoPreprocess : BaseSearchAstDelegate<TSqlAtNameExpr, TSqlPreProcessContext>
{
    /// <summary>
    ///     The recognizer of convertible <c>SELECT ... INTO</c> statements.
    /// </summary>
    private readonly ITSqlSelectIntoTransformer selectIntoTransformer;

    [ImportingConstructor]
    public TSqlRowCountAfterSelectIntoPreprocess(ITSqlSelectIntoTransformer selectIntoTransformer)
    {
        this.selectIntoTransformer = selectIntoTransformer;
    }

    protected override void Visit(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
    {
        if (!TSqlToSSAtNameBinding.IsRowCount(node) ||
            !TSqlSystemVariableUtils.IsSessionGlobal(node, ctx)) return;
        // The WHILE mark is independent of the predecessor marks below, so one read can carry
        // both.
        if (WhileConditionFollowsConvertedSelectInto(node, ctx))
        {
            TSqlRowCountAfterSelectIntoDecorations.SetWhileConditionAfterSelectInto(node, ctx.ItemInstance);
        }

        ISqlStatement? predecessor = FindPredecessor(node, ctx);
        // A convertible SELECT ... INTO wins over the other kinds; the early return keeps a read
        // from getting two predecessor marks.
        if (predecessor is SqlSelect predecessorSelect && selectIntoTransformer.IsApplicable(predecessorSelect))
        {
            TSqlRowCountAfterSelectIntoDecorations.SetLoadingSelectInto(node, ctx.ItemInstance,
                predecessorSelect);
            // Registers the read on the SELECT as well, so the SELECT ... INTO rewrite can reach
            // every read that depends on it.
            TSqlRowCountAfterSelectIntoDecorations.RegisterRowCountRead(predecessorSelect, ctx.ItemInstance, node);
            return;
        }

        if (IsSimpleAssignment(predecessor))
        {
            TSqlRowCountAfterSelectIntoDecorations.SetFollowsSimpleAssignment(node, ctx.ItemInstance);
            return;
        }

        // A predecessor that is none of the three kinds, or is null, leaves the read undecorated.
        if (ResetsRowCount(predecessor))
        {
            TSqlRowCountAfterSelectIntoDecorations.SetFollowsRowCountReset(node, ctx.ItemInstance);
        }
    }

    /// <summary>
    ///     True when the read is the condition of its nearest enclosing <c>WHILE</c> and the
    ///     statement before that <c>WHILE</c> is a convertible <c>SELECT ... INTO</c>.
    /// </summary>
    private bool WhileConditionFollowsConvertedSelectInto(TSqlAtNameExpr read, TSqlPreProcessContext context)
    {
        // Parents run from the nearest ancestor outward; only the nearest WHILE is tested, since
        // the loop returns on the first one.
        ArrayList<Compound>.Array parents = context.GetParents();
        for (int index = 0; index < parents.Count; index++)
        {
            if (parents[index] is not SqlWhile whileStatement) continue;
            // At index 0 the WHILE is the read's direct parent, so the read itself must be the
            // condition.
            ICompound child = index == 0 ? read : parents[index - 1];
            // A read inside the WHILE body rather than its condition stops here with false.
            if (!ReferenceEquals(whileStatement.Condition, child)) return false;
            return StatementBefore(parents, index) is SqlSelect select &&
                   selectIntoTransformer.IsApplicable(select);
        }
        return false;
    }

    // The statement (if any) preceding the given one, climbing through enclosing statements up to
    // the first container. Null for a first-of-block position or an unrecognized container.
    private static ISqlStatement? StatementBefore(ArrayList<Compound>.Array parents, int statementIndex)
    {
        ICompound child = parents[statementIndex];
        // Enclosing TSqlStat wrappers are climbed so the sibling search uses the outermost wrapper
        // as the child.
        for (int index = statementIndex + 1; index < parents.Count; index++)
        {
            if (parents[index] is TSqlStat)
            {
                child = parents[index];
                continue;
            }
            return TryContainerPredecessor(parents[index], child, out ISqlStatement? predecessor)
                ? predecessor
                : null;
        }
        return null;
    }

    /// <summary>
    ///     The nearest preceding statement along the read's ancestor chain. Starts at the read
    ///     (not its enclosing statement) and climbs containers whose body is a statement list,
    ///     searching the siblings before the chain's child. Null means no confirmed predecessor.
    /// </summary>
    private static ISqlStatement? FindPredecessor(TSqlAtNameExpr read, TSqlPreProcessContext context)
    {
        ArrayList<Compound>.Array parents = context.GetParents();
        // Looks outward from the body for the nearest loop; a loop body owned by any other loop
        // kind is not searched.
        bool OwnedByWhile(int bodyIndex)
        {
            for (int index = bodyIndex + 1; index < parents.Count; index++)
            {
                if (parents[index] is ISqlLoopStatement loopStatement)
                    return loopStatement is SqlWhile;
            }
            return false;
        }

        // The child of the current ancestor on this chain; a read is its own start.
        ICompound child = read;
        // Set once the climb passes the read's own statement; before that, unmodelled containers
        // such as expressions are simply passed through.
        bool statementCrossed = false;
        for (int index = 0; index < parents.Count; index++)
        {
            switch (parents[index])
            {
                // A read under a cursor declaration or a WHILE has no confirmed predecessor.
                case SqlCursorDeclare:
                // WHILE returns null here because a read in its body may run after the body's last
                // statement, so a sibling predecessor is not confirmed.
                case SqlWhile:
                    return null;
                case TSqlStat:
                    statementCrossed = true;
                    break;
                // Child is the previous ancestor, so this matches only when the read sits in the
                // IF condition; the IF's own statements are then not searched.
                case SqlBaseIf ifCompound when ReferenceEquals(ifCompound.ConditionalExpression, child):
                    // An `IF @@ROWCOUNT ...` test belongs to the IF itself; keep climbing.
                    break;
                // A loop body is searched only when a WHILE owns it; other loop bodies are passed through.
                case SqlBaseLoopBody when !OwnedByWhile(index):
                    break;
                case null:
                    break;
                default:
                    // A modelled container ends the search even when it finds no predecessor
                    // (null), for example when the read's statement is first in its block.
                    if (TryContainerPredecessor(parents[index], child, out ISqlStatement? predecessor))
                        return predecessor;
                    if (statementCrossed)
                    {
                        // The chain left the read's own statement through a container this preprocess
                        // does not model: no confirmed predecessor.
                        return null;
                    }
                    break;
            }
            child = parents[index];
        }
        return null;
    }

    /// <summary>
    ///     The statement preceding the child inside a container whose body is a statement list.
    ///     Container kinds this preprocess does not model, including blocks with an exception
    ///     handler, return false.
    /// </summary>
    private static bool TryContainerPredecessor(ICompound parent, ICompound child,
        out ISqlStatement? preceding)
    {
        switch (parent)
        {
            // A block with an exception handler returns false, since the handler can run between
            // statements.
            case SqlCompoundStat compound when !compound.Exception.HasValue:
                preceding = PrecedingStatement(compound.Statements, child);
                return true;
            case SqlBaseIf ifCompound:
                preceding = PrecedingStatement(ifCompound.Statements, child);
                return true;
            case SqlElse elseCompound:
                preceding = PrecedingStatement(elseCompound.Statements, child);
                return true;
            case SqlBaseLoopBody loopBody:
                preceding = PrecedingStatement(loopBody.Statements, child);
                return true;
            case TSqlTryCatchStatement tryCatch:
                // The child is looked up in the TRY list first, then the CATCH list; a child
                // absent from TRY yields null there.
                preceding = PrecedingStatement(tryCatch.TryStatement, child)
                    ?? PrecedingStatement(tryCatch.CatchStatement, child);
                return true;
            case TSqlLabeledMultiStat labeledMultiStat:
                preceding = PrecedingStatement(labeledMultiStat.Statements, child);
                return true;
            case TSqlRoutineBody routineBody:
                preceding = PrecedingStatement(routineBody.Statements, child);
                return true;
            case TSqlsBatch script:
                preceding = PrecedingBatchStatement(script.Statements, child);
                return true;
        }
        preceding = null;
        return false;
    }

    // A raw script item's statement is the script statement's statement; items with no SQL
    // statement carry no confirmed value and stop the search.
    private static ISqlStatement? PrecedingBatchStatement(IList<IScriptStat> statements, ICompound child)
    {
        return Preceding(statements, child, BatchItemStatement);
    }

    private static ISqlStatement? BatchItemStatement(IScriptStat item)
    {
        // A script item that is not a TSqlsStat holding a SQL statement unwraps to null, which
        // stops the search in Preceding.
        return item is TSqlsStat { Statement: ISqlStatement statement } ? statement : null;
    }

    // The nearest preceding statement in a statement list; declarations that only declare
    // uninitialized variables are skipped.
    private static ISqlStatement? PrecedingStatement(IList<ISqlStatement> statements, ICompound child)
    {
        return Preceding(statements, child, Unwrap);
    }

    private static ISqlStatement? Preceding<T>(IList<T> statements, ICompound child,
        System.Func<T, ISqlStatement?> unwrap)
    {
        // If the child is not in the list, position stays -1 and the backward loop does not run,
        // so the result is null.
        int position = -1;
        for (int index = 0; index < statements.Count; index++)
        {
            if (ReferenceEquals(statements[index], child))
            {
                position = index;
                break;
            }
        }
        for (int index = position - 1; index >= 0; index--)
        {
            // An item that unwraps to null ends the search with null instead of being skipped.
            if (unwrap(statements[index]) is not { } predecessor) return null;
            // Declarations of only uninitialized variables run nothing, so @@ROWCOUNT still
            // reflects the statement before them; they are skipped.
            if (predecessor is SqlDeclareStatement declaration && DeclaresWithoutRunning(declaration))
                continue;
            return predecessor;
        }
        return null;
    }

    /// <summary>
    ///     A simple assignment: a <c>SET</c> with a value, a select-assignment that is
    ///     exact-assignment-equivalent to a <c>SET</c> and has no <c>WHERE</c>, or a declaration of
    ///     initialized scalar locals.
    /// </summary>
    private static bool IsSimpleAssignment(ISqlStatement? statement)
    {
        return statement switch
        {
            SqlSelect select => TSqlSelectAssignmentIntoSupport.IsExactAssignmentEquivalent(select.SelectBody)
                && select.SelectBody.WhereClause == null,
            TSqlSetLocalVariableStatement set => set.Expr.HasValue,
            SqlDeclareStatement scalarDeclaration => DeclaresScalars(scalarDeclaration, initialized: true),
            _ => false,
        };
    }

    /// <summary>
    ///     Statements after which <c>@@ROWCOUNT</c> no longer reflects an earlier statement:
    ///     messages, <c>USE</c>, <c>WAITFOR</c>, <c>SET</c> options, transaction control, cursor
    ///     close and deallocation, and table or index DDL.
    /// </summary>
    private static bool ResetsRowCount(ISqlStatement? statement)
    {
        // Order is irrelevant; this is a plain type test on the predecessor, and null yields
        // false.
        return statement is TSqlPrint or TSqlRaiserrorStatement or TSqlUseStatement or TSqlWaitFor
            or TSqlSimpleSetStatement or TSqlCompoundSetStatement or TSqlSetDateformatStatement
            or TSqlSetDeadlockPriority or TSqlSetIdentityInsertStatement
            or TSqlSetIsolationLevelStatement or TSqlSetStatisticsStatement
            or TSqlTransaction or SqlCommit or SqlRollback or TSqlClose
            or TSqlDeallocate or SqlCreateTable or SqlAlterTableStatement or SqlDropTableStatement
            or SqlTruncateTableStatement or SqlCreateIndex;
    }

    private static bool DeclaresWithoutRunning(SqlDeclareStatement declaration)
    {
        // Table-type variables count as running nothing only when uninitialized; for simple
        // assignments tables are excluded.
        return DeclaresVariables(declaration, initialized: false, allowTableType: true);
    }

    private static bool DeclaresScalars(SqlDeclareStatement declaration, bool initialized)
    {
        return DeclaresVariables(declaration, initialized, allowTableType: false);
    }

    private static bool DeclaresVariables(SqlDeclareStatement declaration, bool initialized, bool allowTableType)
    {
        // An empty or missing item list yields false, so a bare DECLARE is neither skipped nor a
        // simple assignment.
        if (declaration.Value.HasValue &&
            declaration.Value.Value is SqlDeclarationItemCommaList { List.Count: > 0 } itemList)
        {
            // Every item must match; a single initialized item among uninitialized ones fails the
            // uninitialized check, and the reverse.
            return itemList.List.All(item => item is TSqlLocalVariableDeclare variable &&
                AdmitsDeclaredType(variable, allowTableType) &&
                variable.AssignExpression.HasValue == initialized);
        }
        return false;
    }

    private static bool AdmitsDeclaredType(TSqlLocalVariableDeclare variable, bool allowTableType)
    {
        // A declaration with no data-type attribute, or with a user-defined type, never qualifies.
        if (!variable.DataType.HasValue || variable.DataType.Value is not SqlDataTypeAttribute dataType)
            return false;
        return dataType.DataType is not SqlUserDefinedType
            && (allowTableType || dataType.DataType is not SqlTableType);
    }

    // A statement child is held inside its termination wrapper in some contexts; report the
    // statement as the search sees it.
    private static ISqlStatement? Unwrap(ISqlStatement? statement)
    {
        return statement is ISqlStatementWithTermination wrapped ? wrapped.GetStatement() : statement;
    }
}
