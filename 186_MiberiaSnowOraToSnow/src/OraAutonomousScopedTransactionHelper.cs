using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Reconciles explicit Oracle autonomous transaction boundaries with the
    /// generated Snowflake scoped transaction.
    ///
    /// Oracle pairs "PRAGMA AUTONOMOUS_TRANSACTION;" with explicit transaction
    /// control in the same SQL unit. Migrating it to a body-visible autonomous
    /// transaction lets the declaration and existing "IF PRAGMA-flag THEN COMMIT;
    /// ELSE ROLLBACK;" idiom drive Snowflake's generated scoped transaction.
    /// Opening the scoped transaction at SQL-unit starts makes explicit COMMIT
    /// and ROLLBACK close that one migration-owned scope on whatever branch Oracle
    /// would execute, instead of closing an unrelated scope.
    /// </summary>
    internal static class OraAutonomousScopedTransactionHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// Checks whether the current SQL block is an autonomous function/trigger
        /// that should get migration-owned transaction handling.
        /// </summary>
        public static bool IsPairableAutonomousRoutine(OraToSnowContext ctx)
        {
            return IsPairableAutonomousRoutine(ctx.GetParents(), ctx.ItemInstance);
        }

        /// <summary>
        /// Walks the parents up to the enclosing declare section body, looking
        /// for the pairable autonomous transaction decoration.
        /// </summary>
        private static bool IsPairableAutonomousRoutine(
            ArrayList<Compound>.Array parents,
            IDecorable instance)
        {
            // Parents are visited in the order GetParents returns them. The search stops at the
            // first declare section body, so a decoration beyond that body is never consulted.
            foreach (var parent in parents)
            {
                if (OraDecorations.GetIsPairableAutonomousTransaction(parent, instance))
                {
                    return true;
                }

                if (parent is OraPlProcedureDeclareSectionBody)
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Owns the transaction-unit transformation used by both procedural
        /// sequence conversion and isolated SQL body rebuilding.
        /// </summary>
        public static List<ISqlStatement> PairCommitRollbackUnits(
            IEnumerable<ISqlStatement> statements,
            OraToSnowContext ctx)
        {
            var result = statements.ToList();
            // When the sequence is empty or the routine is not pairable, the input is returned
            // unchanged, as a new list.
            if (result.Count == 0 || !IsPairableAutonomousRoutine(ctx))
            {
                return result;
            }

            // Nested bodies are handled first, and each branch opens its own units. The outer scan
            // counts only TCL at this level, since IsTcl does not look inside IF, CASE or loop
            // containers.
            for (int i = 0; i < result.Count; i++)
            {
                result[i] = PairNestedContainers(result[i], ctx);
            }

            // Positions are inserted from highest to lowest so that each insert leaves the earlier
            // positions still pointing at their unit starts; ascending order would shift every
            // later index by one.
            foreach (int position in GetUnitStartsToOpen(result).OrderByDescending(position => position))
            {
                result.Insert(position, NewBeginTransaction());
            }

            return result;
        }

        /// <summary>
        /// Sequence-preserving variant for AST sequences. It recursively copies
        /// nested containers so flat inserts cannot strand TCL from a sibling
        /// control-flow branch in the transaction opened by the outer branch.
        /// </summary>
        private static Sequence<ISqlStatement> PairNestedStatements(
            Sequence<ISqlStatement> statements,
            OraToSnowContext ctx)
        {
            if (statements.Count == 0 || !IsPairableAutonomousRoutine(ctx))
            {
                return statements;
            }

            var builder = statements.ToBuilder();
            for (int i = 0; i < builder.Count; i++)
            {
                builder[i] = PairNestedContainers(builder[i], ctx);
            }

            foreach (int position in GetUnitStartsToOpen(builder).OrderByDescending(position => position))
            {
                builder.Insert(position, NewBeginTransaction());
            }

            return builder.Build();
        }

        /// <summary>
        /// Returns the statements that need a synthetic BEGIN before the
        /// sequence is scanned. A merely empty unit still receives BEGIN; a unit
        /// already opened by user-authored code must not receive an extra scope.
        /// </summary>
        private static List<int> GetUnitStartsToOpen(IEnumerable<ISqlStatement> statements)
        {
            var result = statements.ToList();
            var starts = new List<int>();
            int unitStart = 0;

            // Example: [COMMIT, ROLLBACK] gives starts 0 and 1, so two empty units each still get
            // their own BEGIN.
            for (int i = 0; i < result.Count; i++)
            {
                // Statements after the last TCL statement never close a unit, so no BEGIN is added
                // for them.
                if (!IsTcl(result[i])) continue;

                // The unit starts just after the previous COMMIT or ROLLBACK, or at index 0 for
                // the first one. For [A, COMMIT, BEGIN, B, ROLLBACK] this returns only 0, because
                // the second unit already begins with a BEGIN.
                if (!IsBeginTransaction(result[unitStart]))
                {
                    starts.Add(unitStart);
                }

                unitStart = i + 1;
            }

            return starts;
        }

        private static ISqlStatement NewBeginTransaction()
        {
            return Sf.Stat(
                Sql.BeginTransaction(BeginStartKeywords.Begin),
                semicolon: true);
        }

        private static bool IsTcl(ISqlStatement statement)
        {
            var unwrapped = Unwrap(statement);
            // Only commit and rollback statements close a unit. A BEGIN only counts when it is the
            // first statement of a unit.
            return unwrapped is OraCommit or SqlCommit or SqlRollback;
        }

        private static bool IsBeginTransaction(ISqlStatement statement)
        {
            return Unwrap(statement) is SqlBeginTransaction;
        }

        /// <summary>
        /// Termination wrappers can nest, so this recurses until it reaches a statement that is not
        /// wrapped or a wrapper with no inner statement.
        /// </summary>
        private static ISqlStatement Unwrap(ISqlStatement statement)
        {
            if (statement is ISqlStatementWithTermination terminated)
            {
                var inner = terminated.GetStatement();
                if (inner != null) return Unwrap(inner);
            }

            return statement;
        }

        /// <summary>
        /// Visits one side of an Oracle control-flow split without letting
        /// TCL in one branch satisfy a scope opened by a sibling branch.
        /// </summary>
        private static ISqlStatement PairNestedContainers(ISqlStatement statement, OraToSnowContext ctx)
        {
            if (statement is ISqlStatementWithTermination terminated)
            {
                var inner = terminated.GetStatement();
                if (inner != null)
                {
                    var pairedInner = PairNestedContainers(inner, ctx);
                    // The original terminated wrapper is kept when nothing inside changed, so
                    // unchanged statements keep their identity.
                    return ReferenceEquals(pairedInner, inner)
                        ? statement
                        : Sf.Stat(pairedInner, semicolon: true);
                }
            }

            // Statement kinds not listed here are returned as they are, and their contents are not
            // scanned for TCL.
            return statement switch
            {
                SqlIfStatement ifStatement => PairIfStatement(ifStatement, ctx),
                SqlLoop loop => loop.Copy(
                    statements: PairNestedStatements(loop.Body.Statements, ctx),
                    trackerTokenSource: ctx),
                SqlForStatement forStatement => forStatement.Copy(
                    loopBody: PairLoopBody(forStatement.LoopBody, ctx),
                    trackerTokenSource: ctx),
                SqlWhile whileStatement => whileStatement.Copy(
                    body: PairLoopBody(whileStatement.Body, ctx),
                    trackerTokenSource: ctx),
                SqlCaseStatement caseStatement => PairCaseStatement(caseStatement, ctx),
                _ => statement,
            };
        }

        private static SqlIfStatement PairIfStatement(
            SqlIfStatement ifStatement,
            OraToSnowContext ctx)
        {
            var paired = ifStatement;

            var elseStatement = paired.Else;
            if (elseStatement.HasValue)
            {
                var value = elseStatement.Value;
                elseStatement = value.Copy(
                    PairNestedStatements(value.Statements, ctx),
                    ctx);
            }

            var elseIfs = paired.ElseIf.ToBuilder();
            for (int i = 0; i < elseIfs.Count; i++)
            {
                elseIfs[i] = elseIfs[i].Copy(
                    statements: PairNestedStatements(
                        elseIfs[i].Statements,
                        ctx),
                    trackerTokenSource: ctx);
            }

            return ifStatement.Copy(
                statements: PairNestedStatements(paired.Statements, ctx),
                elseIf: elseIfs.Build(),
                @else: elseStatement,
                trackerTokenSource: ctx);
        }

        private static SqlCaseStatement PairCaseStatement(
            SqlCaseStatement caseStatement,
            OraToSnowContext ctx)
        {
            var paired = caseStatement;

            var whenCases = paired.WhenCases.ToBuilder();
            for (int i = 0; i < whenCases.Count; i++)
            {
                whenCases[i] = whenCases[i].Copy(
                    stats: PairNestedStatements(
                        whenCases[i].Stats,
                        ctx),
                    trackerTokenSource: ctx);
            }

            var elseCase = paired.ElseCase;
            if (elseCase.HasValue)
            {
                var value = elseCase.Value;
                elseCase = value.Copy(
                    PairNestedStatements(value.Stats, ctx),
                    ctx);
            }

            // The copy passes a null search expression.
            return paired.Copy(
                valueToMatch: null,
                whenCases: whenCases.Build(),
                elseCase: elseCase,
                trackerTokenSource: ctx);
        }

        private static SqlBaseLoopBody PairLoopBody(
            SqlBaseLoopBody body,
            OraToSnowContext ctx)
        {
            return body.Copy(
                statements: PairNestedStatements(body.Statements, ctx),
                trackerTokenSource: ctx);
        }
    }
}
