/*
 * Removes EXECUTE AS CALLER statements and their matching REVERTs from T-SQL procedures when
 * switching to the caller cannot change behavior. Visit walks every compound node under the
 * routine body. If any node could change the principal some other way, or could jump with GOTO,
 * the procedure is left untouched. Otherwise CollectRemovableStatements scans each statement list
 * on its own. The collected statements are decorated for removal only after the whole walk
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using AST = Miberia.AnsiSql.AST;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlCallerRightsExecuteAsCallerPreprocess : BaseSearchAstDelegate<SqlCreateProcedure, TSqlPreProcessContext>
    {
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TSqlCallerRightsExecuteAsCallerPreprocess(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        protected override void Visit(SqlCreateProcedure node, TSqlPreProcessContext ctx)
        {
            // Only a Transact source, compared case-insensitively, and only procedures that
            // TSqlProcedureSessionScope.AdmitsExecuteAs accepts go further.
            if (!string.Equals(migrationDataService.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase)
                || !TSqlProcedureSessionScope.AdmitsExecuteAs(node))
            {
                return;
            }

            // Removals are gathered first and applied at the end, so an early return from the walk
            // marks nothing, and the stack's walk order does not affect the result.
            var removableStatements = new List<ICompound>();
            var pending = new Stack<ICompound>();
            pending.Push(node.RoutineBody);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                // A single non-CALLER EXECUTE AS, a REVERT with options, or a GOTO anywhere in the
                // body cancels removal for the whole procedure.
                if (CanSwitchToAnotherPrincipalOrJump(current))
                {
                    return;
                }
                foreach (var statements in StatementLists(current))
                {
                    // A TRY/CATCH yields two lists, and each list is scanned separately, so an
                    // EXECUTE AS in one list is never paired with a REVERT in another, such as an
                    // IF branch.
                    CollectRemovableStatements(statements, ctx.ItemInstance, removableStatements);
                }
                foreach (var child in current.Children(false))
                {
                    pending.Push(child);
                }
            }
            foreach (var statement in removableStatements)
            {
                statement.SetShouldBeRemoved(ctx.ItemInstance);
            }
        }

        private static IEnumerable<IEnumerable<ISqlStatement>> StatementLists(ICompound node)
        {
            switch (node)
            {
                case TSqlRoutineBody routineBody: yield return routineBody.Statements; break;
                case SqlCompoundStat compoundStatement: yield return compoundStatement.Statements; break;
                case SqlBaseLoopBody loopBody: yield return loopBody.Statements; break;
                case SqlBaseIf ifStatement: yield return ifStatement.Statements; break;
                case SqlElseIf elseIfStatement: yield return elseIfStatement.Statements; break;
                case SqlElse elseStatement: yield return elseStatement.Statements; break;
                case TSqlTryCatchStatement tryCatchStatement:
                    yield return tryCatchStatement.TryStatement;
                    yield return tryCatchStatement.CatchStatement;
                    break;
            }
        }

        private static void CollectRemovableStatements(
            IEnumerable<ISqlStatement> statements,
            IDecorable instance,
            List<ICompound> removableStatements)
        {
            if (statements is null) return;
            var executeAsScopes = new Stack<ICompound>();
            var removableScopeStatements = new List<ICompound>();
            var scopeIsDeterministic = false;
            foreach (var originalStatement in statements)
            {
                // Terminated statements are unwrapped so the type checks see the inner statement,
                // while EmptyBranchGuard still receives the original wrapper.
                var statement = (originalStatement as ISqlStatementWithTermination)?.GetStatement()
                    ?? originalStatement;
                if (statement is AST.SqlExecute { ExecuteBody: TSqlExecuteAsBody executeAsBody } execute
                    && IsCaller(executeAsBody))
                {
                    executeAsScopes.Push(execute);
                    removableScopeStatements.Add(execute);
                    continue;
                }
                // A plain REVERT is removable only while an earlier EXECUTE AS CALLER in this list
                // is still open. A surplus REVERT is neither collected nor counted as executable.
                if (statement is TSqlRevertStatement revert && IsPlainRevert(revert) && executeAsScopes.Count > 0)
                {
                    executeAsScopes.Pop();
                    removableScopeStatements.Add(revert);
                }
                else if (ConvertsToExecutableStatement(statement) && originalStatement is not null
                    && !EmptyBranchGuard.IsNonExecutable(originalStatement, instance))
                {
                    scopeIsDeterministic = true;
                }
            }
            // An EXECUTE AS CALLER with no closing REVERT is still collected when the list
            // qualifies.
            if (scopeIsDeterministic)
            {
                removableStatements.AddRange(removableScopeStatements);
            }
        }

        /// <summary>
        /// These are the statement kinds that make a list qualify: transactional DML, SET queries,
        /// local variable assignments, IF statements, and EXEC with a TSqlExecuteBody or
        /// TSqlExecuteStringBody.
        /// </summary>
        private static bool ConvertsToExecutableStatement(ISqlStatement statement) =>
            statement is ISqlTransactionalDml
            or SqlSetQuery
            or TSqlSetLocalVariableStatement
            or SqlBaseIf
            or AST.SqlExecute
            {
                ExecuteBody: TSqlExecuteBody or TSqlExecuteStringBody,
            };

        /// <summary>
        /// This check runs on every compound node of the walk, not only on statements of the
        /// scanned lists, so nested occurrences also cancel removal.
        /// </summary>
        private static bool CanSwitchToAnotherPrincipalOrJump(ICompound node) =>
            node switch
            {
                TSqlExecuteAsBody body => !IsCaller(body),
                TSqlRevertStatement revert => !IsPlainRevert(revert),
                SqlGoto => true,
                _ => false,
            };

        /// <summary>
        /// CALLER requires the second value of the context specification to be the single name
        /// Caller, in any letter case.
        /// </summary>
        private static bool IsCaller(TSqlExecuteAsBody body) =>
            body.ContextSpecification.HasValue2 && IsCallerName(body.ContextSpecification.Value2);

        private static bool IsCallerName(SqlExpr expression) =>
            expression is TSqlSingleNameExpr name && name.GetName().Equals("Caller", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A REVERT counts as plain only when it has neither a WITH clause nor a KeyowrdEqualsExpr.
        /// </summary>
        private static bool IsPlainRevert(TSqlRevertStatement revert) =>
            !revert.With.HasValue && !revert.KeyowrdEqualsExpr.HasValue;
    }
}
