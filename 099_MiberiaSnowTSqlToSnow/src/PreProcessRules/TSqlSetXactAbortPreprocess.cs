/*
 * Removes a SET XACT_ABORT OFF statement when no later statement can run under it before control
 * leaves a procedure or the option is set ON again. Anything else falls through to the base
 * TSqlSimpleSetStatementPreprocess visit. The check walks the parent chain outward from the
 * statement and accepts only shapes where the current node is the last thing executed at its
 * level. Helper predicates test for trailing position, for a loop body that reopens with SET
 * XACT_ABORT ON, and for a WHILE condition built only from harmless nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using static Miberia.Snow.TSqlToSnow.Utils.TSqlSetOptionIssues;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetXactAbortPreprocess : TSqlSimpleSetStatementPreprocess
    {
        protected override string Option => "XACT_ABORT";

        protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
        {
            if (TSqlSimpleSetStatementUtils.IsOption(node, "XACT_ABORT")
                && TSqlSimpleSetStatementUtils.IsArgumentOff(node)
                && GovernsNothingBeforeReturnOrReset(node, ctx.GetParents()))
            {
                Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
                return;
            }

            base.Visit(node, ctx);
        }

        /// <summary>
        /// Parents are read innermost first, with current holding the child just checked. These let
        /// the walk climb: wrappers, exception-free compound blocks ending with current, loop
        /// bodies ending with current that open with SET XACT_ABORT ON, and WHILE loops whose body
        /// is current and whose condition passes CannotFail. A non-atomic routine body ending with
        /// current succeeds only if its next parent is a CREATE PROCEDURE. Any other parent, or
        /// running out of parents, gives false, so an OFF that is last in a function body is kept.
        /// </summary>
        static bool GovernsNothingBeforeReturnOrReset(TSqlSimpleSetStatement node, ArrayList<Compound>.Array parents)
        {
            Compound current = node;

            for (var i = 0; i < parents.Count; i++)
            {
                var parent = parents[i];

                switch (parent)
                {
                    case TSqlStat { Stat: var stat } when ReferenceEquals(stat, current):
                        break;

                    case SqlCompoundStat { Exception: { HasValue: false } } compound when EndsWith(compound.Statements, current):
                        break;

                    case SqlBaseLoopBody { Statements: var loopStatements } when EndsWith(loopStatements, current) && OpensWithXactAbortOn(loopStatements):
                        break;

                    case SqlWhile { Body: var body } loop when ReferenceEquals(body, current) && CannotFail(loop.Condition):
                        break;

                    case TSqlRoutineBody { AtomicBlock: { HasValue: false }, Statements: var routineStatements } when EndsWith(routineStatements, current):
                        return i + 1 < parents.Count && parents[i + 1] is SqlCreateProcedure;

                    default:
                        return false;
                }

                current = parent;
            }

            return false;
        }

        /// <summary>
        /// Compares by reference; an empty sequence never ends with the statement.
        /// </summary>
        static bool EndsWith(Sequence<ISqlStatement> statements, Compound statement)
            => statements.Count > 0 && ReferenceEquals(statements[statements.Count - 1], statement);

        /// <summary>
        /// Follows the first statement down through leading exception-free compound blocks. The
        /// result is true only when this reaches a SET XACT_ABORT with an on-state argument, and
        /// false for an empty scope or any other first statement.
        /// </summary>
        static bool OpensWithXactAbortOn(Sequence<ISqlStatement> statements)
        {
            var scope = statements;

            while (scope.Count > 0)
            {
                switch (Unwrap(scope[0]))
                {
                    case SqlCompoundStat { Exception: { HasValue: false }, Statements: var nested }:
                        scope = nested;
                        break;

                    case TSqlSimpleSetStatement { Argument: var xactAbort } set when TSqlSimpleSetStatementUtils.IsOption(set, "XACT_ABORT") && IsOnState(xactAbort, out _):
                        return true;

                    default:
                        return false;
                }
            }
            return false;
        }

        static ISqlStatement Unwrap(ISqlStatement statement)
        {
            // Strips nested wrappers; the self-reference check stops a wrapper whose Stat is
            // itself from looping forever.
            while (statement is TSqlStat { Stat: { } inner } && !ReferenceEquals(inner, statement))
            {
                statement = inner;
            }

            return statement;

        }

        static bool CannotFail(SqlExpr condition)
        {
            var pending = new Stack<SqlExpr>();
            pending.Push(condition);

            while (pending.Count > 0)
            {
                switch (pending.Pop())
                {
                    case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                        pending.Push(parenthesized.Expr[0]);
                        break;

                    case SqlParenthesizedBooleanValueExpression parenthesized:
                        pending.Push(parenthesized.BooleanValueExpression);
                        break;

                    case SqlComparisonOperation { Alias: { HasValue: false } } comparison:
                        pending.Push(comparison.Left);
                        pending.Push(comparison.Right);
                        break;

                    case SqlBooleanOperation boolean:
                        pending.Push(boolean.Left);
                        pending.Push(boolean.Right);
                        break;

                    case SqlNot negation:
                        pending.Push(negation.Expr);
                        break;

                    case TSqlAtNameExpr:
                    case SqlLiteralExpr:
                        break;

                    default:
                        return false;
                }
            }

            return true;
        }
    }
}
