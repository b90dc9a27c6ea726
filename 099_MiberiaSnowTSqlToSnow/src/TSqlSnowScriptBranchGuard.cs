using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Empty-branch guard for the SnowScript output: every sequence and body that
    /// will be emitted as compound/branch statements keeps at least one
    /// <b>executable</b> statement (<see cref="EmptyBranchGuard"/>). No-op stubs are
    /// filtered out first, so a branch of only such stubs does not pass the check.
    /// </summary>
    public static class TSqlSnowScriptBranchGuard
    {
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// The result always holds at least one statement, even for an empty input, because
        /// EnsureNonEmpty runs on the guarded list.
        /// </summary>
        public static Sequence<ISqlStatement> GuardStatements(Sequence<ISqlStatement> statements, TSqlToSnowContext ctx)
            => Sequence.Create(EmptyBranchGuard.EnsureNonEmpty(GuardNested(statements, ctx, out _), ctx.ItemInstance));

        /// <summary>
        /// Returns the original sequence instance when nothing changed, so callers can test for
        /// changes by reference.
        /// </summary>
        public static Sequence<ISqlStatement> GuardNestedBlocks(Sequence<ISqlStatement> statements, TSqlToSnowContext ctx)
        {
            List<ISqlStatement> guarded = GuardNested(statements, ctx, out bool changed);
            return changed ? Sequence.Create(guarded) : statements;
        }

        /// <summary>
        /// True when any statement of the sequence is executable, recursing into
        /// compound blocks so a statement held inside a block still counts.
        /// No-op stubs count as trivia.
        /// </summary>
        public static bool EmitsExecutableStatement(IEnumerable<ISqlStatement> statements, IDecorable instance)
        {
            foreach (var statement in statements)
            {
                // Statements the guard sees as non-executable and the no-op stubs it inserts are
                // skipped, so a body of only stubs still counts as empty.
                if (!EmptyBranchGuard.HasExecutableStatement([statement], instance) || IsNoOpStub(statement))
                {
                    continue;
                }

                // A statement holding others counts only when one of those is executable.
                if (HeldStatements(statement) is not { } held
                    || EmitsExecutableStatement(held, instance))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// changed starts from the terminator removal and is set again by any later rewrite.
        /// </summary>
        private static List<ISqlStatement> GuardNested(
            IEnumerable<ISqlStatement> statements, TSqlToSnowContext ctx, out bool changed)
        {
            var result = new List<ISqlStatement>();

            // A body made empty only by statement-termination markers the emitter drops
            // must not satisfy the empty-branch guard.
            var remaining = TSqlStatementTermination.WithoutLeadingLoneTerminators(statements, ctx.ItemInstance, out changed);

            foreach (var statement in remaining)
            {
                // Index-maintenance remnants vanish at emit; a statement of only them
                // would still satisfy the empty-branch guard otherwise.
                if (TSqlRemovedIndexDdlGuard.TryGetRemovedStatements(statement, ctx.ItemInstance, out var removedRemainder))
                {
                    // The remainder is added without a recursive check; an empty remainder leaves
                    // nothing in its place.
                    result.AddRange(removedRemainder);
                    changed = true;
                    continue;
                }

                var compound = TryGetCompound(statement);
                if (compound is null)
                {
                    result.Add(statement);
                    continue;
                }

                var body = GuardNested(compound.Statements, ctx, out bool innerChanged);
                // A nested block whose guarded body runs nothing gets a stub, so the emitted block
                // is never empty.
                if (!EmptyBranchGuard.HasExecutableStatement(body, ctx.ItemInstance))
                {
                    body = EmptyBranchGuard.EnsureNonEmpty(body, ctx.ItemInstance);
                    innerChanged = true;
                }

                // An untouched block is kept as the same instance, along with its exception
                // handler and trailing name.
                if (!innerChanged)
                {
                    result.Add(statement);
                    continue;
                }

                changed = true;
                // The rebuilt block drops its exception handler and trailing name.
                var replacement = compound.Copy(
                    Sequence.Create(body),
                    exception: null,
                    endLabelName: null,
                    ctx);
                // Terminated statements keep `;`; nested block heads do not.
                if (statement is ISqlStatementWithTermination)
                {
                    result.Add(Sf.Stat(replacement, true));
                }
                else
                {
                    result.Add(replacement);
                }
            }

            return result;
        }

        /// <summary>
        /// The statements <paramref name="statement"/> holds: those of a direct or
        /// terminated <see cref="SqlCompoundStat"/>, or else its child statements.
        /// Null when it holds none.
        /// </summary>
        private static List<ISqlStatement>? HeldStatements(ISqlStatement statement)
        {
            // A compound is read through its statement list, not its children, so it is never
            // checked through the child walk below.
            if (TryGetCompound(statement) is { } compound)
            {
                return compound.Statements.ToList();
            }

            var comments = new List<ISqlStatement>();
            // Only direct children are taken; the cast assumes every statement reaching here
            // implements ICompound.
            foreach (var child in ((ICompound)statement).Children(false))
            {
                if (child is ISqlStatement comment)
                {
                    comments.Add(comment);
                }
            }

            // Null, not an empty list, tells the caller the statement holds nothing and counts on
            // its own.
            return comments.Count == 0 ? null : comments;
        }

        /// <summary>
        /// True for the no-op placeholders <c>EmptyBranchGuard</c> inserts
        /// (the bare null statement, optionally terminated).
        /// </summary>
        private static bool IsNoOpStub(ISqlStatement statement)
            => statement is SqlNullStatement
                || (statement is ISqlStatementWithTermination terminated && terminated.GetStatement() is SqlNullStatement);

        /// <summary>
        /// The compound a possibly-terminated statement wraps: the statement itself, or
        /// the statement inside a <see cref="ISqlStatementWithTermination"/> wrapper.
        /// </summary>
        private static SqlCompoundStat? TryGetCompound(ISqlStatement statement)
            => statement is SqlCompoundStat compound ? compound
                : statement is ISqlStatementWithTermination terminated && terminated.GetStatement() is SqlCompoundStat wrapped ? wrapped : null;
    }
}
