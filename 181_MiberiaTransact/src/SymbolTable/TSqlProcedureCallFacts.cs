using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Collects procedure call facts from one persisted body. Statements described by <see cref="TSqlUnreachableStatementFinder"/>
/// contribute no call facts because the transform discards them.
/// </summary>
public sealed class TSqlProcedureCallFacts
{
    private const string TranCountName = "@@TRANCOUNT";
    private readonly HashSet<IAst> unreachableNodes;
    /// <summary>
    /// Names are compared case-insensitively, so EXEC dbo.P and EXEC DBO.p give one entry.
    /// </summary>
    private readonly HashSet<string> executedProcedureNames =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Builds the facts produced by a procedure.
    /// </summary>
    public TSqlProcedureCallFacts(SqlCreateProcedure procedure)
    {
        if (procedure.RoutineBody is TSqlRoutineBody body)
        {
            unreachableNodes = TSqlUnreachableStatementFinder.FindNodes(body);
            ObserveUnreadList(body);
            return;
        }

        // Without a T-SQL body there is nothing to discard, so no node is filtered.
        unreachableNodes = new HashSet<IAst>(ReferenceEqualityComparer.Instance);
    }

    /// <summary>
    /// Indicates whether X's emitter demotes the containing module to an empty procedure.
    /// </summary>
    public bool HasUnreadStatementList { get; private set; }

    /// <summary>
    /// Indicates whether the procedure has a CATCH block that does not roll a transaction back first.
    /// </summary>
    public bool HasCatchWithoutLeadingRollback { get; private set; }

    /// <summary>
    /// Indicates whether the procedure has a dynamic SQL execution that can call another procedure.
    /// </summary>
    public bool HasDynamicExecute { get; private set; }

    /// <summary>
    /// Indicates whether the procedure has a statement that participates in a transaction.
    /// </summary>
    public bool HasTransactionStatement { get; private set; }

    /// <summary>
    /// Gets procedure names executed with an explicit execute statement.
    /// </summary>
    public ImmutableList<string> ExecutedProcedureNames =>
        executedProcedureNames
            .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
            .ToImmutableList();

    /// <summary>
    /// Observes one node while the caller walks the same body.
    /// </summary>
    public void Observe(IAst node)
    {
        // Once a node holds an unread list, all four facts are already set, so it is not inspected
        // further.
        if (ObserveUnreadList(node) || unreachableNodes.Contains(node))
        {
            return;
        }

        switch (node)
        {
            case TSqlTryCatchStatement tryCatch:
                // A TRY CATCH that does not roll back first sets the fact and skips the
                // transaction-control check for that node.
                if (!TSqlCatchShape.RollsBackFirst(
                        tryCatch,
                        IsTranCount))
                {
                    HasCatchWithoutLeadingRollback = true;
                    return;
                }

                break;
            // sp_executesql, EXEC of a string, and EXEC AT can reach any procedure, so no name is
            // recorded.
            case SqlExecute
            {
                ExecuteBody: TSqlExecuteSpExecSqlBody
                    or TSqlExecuteStringBody
                    or TSqlExecuteAtBody
            }:
                HasDynamicExecute = true;
                return;
            // EXEC @variable names the procedure at run time, so it counts as dynamic.
            case SqlExecute
            {
                ExecuteBody: TSqlExecuteBody
                {
                    ModuleName.Name: TSqlAtName
                }
            }:
                HasDynamicExecute = true;
                return;
            // Must stay after the two dynamic cases, since this pattern also matches an EXEC
            // @variable body.
            case SqlExecute
            {
                ExecuteBody: TSqlExecuteBody executeBody
            }:
                executedProcedureNames.Add(
                    executeBody.ModuleName.Name.GetName(NameFormat.SimpleQualified));
                break;
        }

        if (TSqlCatchShape.IsTransactionControl(node))
        {
            HasTransactionStatement = true;
        }
    }

    private bool ObserveUnreadList(IAst node)
    {
        if (!TSqlUnreadStatementListDetector.HoldsUnreadList(node))
        {
            return false;
        }

        // X's emitter demotes a body with an unread statement list to an empty procedure, so a callee named here would miss its caller's edge.
        HasUnreadStatementList = true;
        // X rolls a transaction back later, so this fact makes the caller transactional even without an explicit rollback.
        HasCatchWithoutLeadingRollback = true;
        // X preserves such a body verbatim, and one carrying dynamic SQL can call any procedure without X naming it.
        HasDynamicExecute = true;
        // The body is assumed to take part in a transaction because its statements cannot be
        // inspected.
        HasTransactionStatement = true;
        return true;
    }

    private static bool IsTranCount(TSqlAtNameExpr name)
        => name.GetName(NameFormat.Simple).Equals(TranCountName, StringComparison.OrdinalIgnoreCase);
}
