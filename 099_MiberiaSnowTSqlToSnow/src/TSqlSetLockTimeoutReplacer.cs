using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Globalization;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Translates <c>SET LOCK_TIMEOUT &lt;ms&gt;</c> into Snowflake's
    /// <c>ALTER SESSION SET LOCK_TIMEOUT = &lt;seconds, rounded up&gt;</c>.
    ///
    /// <para>Only a non-negative integer literal, optionally under a leading <c>-</c>, is
    /// translated; <c>-1</c> unsets the parameter. Statements inside dynamic SQL, embedded
    /// procedural blocks, or procedures whose session scope is not admitted are left
    /// untouched. The original statement is kept as a comment and an EWI is added.</para>
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSetLockTimeoutReplacer : BaseTopLevelReplaceAstDelegate<TSqlSimpleSetStatement, SqlStat, TSqlToSnowContext>
    {
        /// <summary>
        /// The SQL Server <c>LOCK_TIMEOUT</c> value that waits indefinitely.
        /// </summary>
        private const int WaitForever = -1;

        private const int MillisecondsPerSecond = 1000;

        public override PriorityLevel SCPriority => PriorityLevel.C;

        protected override bool IsApplicable(TSqlSimpleSetStatement node, TSqlToSnowContext context)
        {
            // Statements inside dynamic SQL or embedded procedural blocks are never rewritten.
            if (context.IsInsideDynamicSqlBlock || context.IsEmbeddedInProceduralBlock)
            {
                return false;
            }

            // Top-level statements skip the admission check; only procedural objects need their
            // session scope admitted.
            if (context.IsInsideProceduralObject && !TSqlProcedureSessionScope.IsAdmitted(context))
            {
                return false;
            }

            if (!TSqlSimpleSetStatementUtils.IsOption(node, "LOCK_TIMEOUT"))
            {
                return false;
            }

            int milliseconds;

            // Applicability depends on the same parser as NewNode, so NewNode can ignore the
            // result of TryGetMilliseconds.
            return TryGetMilliseconds(node.Argument, out milliseconds);
        }

        protected override SqlStat NewNode(TSqlSimpleSetStatement node, TSqlToSnowContext ctx)
        {
            int milliseconds;
            TryGetMilliseconds(node.Argument, out milliseconds);

            SqlStat emitted;

            // -1 is the only accepted negative value, because TryGetMilliseconds rejects anything
            // below it.
            if (milliseconds == WaitForever)
            {
                // A timeout of -1 unsets the parameter.
                emitted = Sf.AlterSession(Sf.AlterSessionUnset(Sequence.Create<SqlName, SqlComma>(
                    Sql.SimpleName("LOCK_TIMEOUT"))));
            }
            else
            {
                // Integer division; for example, 1500 gives 1 here and then 2 after the round-up,
                // while 0 stays 0 seconds.
                var seconds = milliseconds / MillisecondsPerSecond;

                // Snowflake's LOCK_TIMEOUT is in seconds; a partial second rounds up.
                var remainder = milliseconds % MillisecondsPerSecond;
                if (remainder != 0)
                {
                    seconds++;
                }

                var parameter = Sf.AlterSessionSetParameter(
                    Sql.SimpleName("LOCK_TIMEOUT"),
                    Sql.LiteralExpr((SqlLiteral)seconds));

                emitted = Sf.AlterSession(Sf.AlterSessionSet(Sequence.Create<SfAlterSessionSetParameter, SqlComma>(parameter)));
            }

            // Marks the procedure so its lock timeout is handled at the procedure scope.
            if (ctx.IsInsideProceduralObject)
            {
                ctx.ProcedureScopesLockTimeout = true;
            }

            // Move the original comments onto the emitted statement and keep the original
            // statement as a comment before it.
            var source = node;

            // The comments are cut from a copy of the reference before printing, so the printed
            // original text does not repeat them.
            var comments = CommentUtils.CutNodeComments(
                ref source,
                EmbeddedCommentsBehavior.AlwaysCut,
                false,
                null);

            // Printed, trimmed and followed by ';' to form the comment that keeps the original
            // statement.
            var statement = CommonUtils.PrettyPrint(source, ctx.CurrentFileLocator, true, false, null).Trim();

            emitted = NodeCommentsUtils.AddOriginalComments(emitted, comments, ctx);

            emitted = NodeCommentsUtils.AddCommentInPosition(
                emitted,
                CommentPos.Above,
                statement + ";",
                Sql,
                ctx.ItemInstance,
                ctx);

            // The EWI uses the upper-case option name and the argument text as written in the
            // source.
            EwiProcessor.AddEwiDecoration(
                emitted,
                ctx,
                IssueName.LockTimeoutWasSet,
                CommentPos.Above,
                TSqlSimpleSetStatementUtils.GetOptionName(node).ToUpperInvariant(),
                TSqlSimpleSetStatementUtils.GetArgumentText(node));

            return emitted;
        }

        /// <summary>
        /// Statically extracts the value a <c>SET LOCK_TIMEOUT</c> argument assigns: an integer
        /// literal, under at most one leading <c>-</c>. Values below <see cref="WaitForever"/>
        /// and every other argument are rejected.
        /// </summary>
        private static bool TryGetMilliseconds(SqlExpr argument, out int milliseconds)
        {
            milliseconds = 0;

            var negate = false;

            var value = argument;

            // Only one leading minus is unwrapped; a double negation leaves a SqlNegate, which is
            // not a literal and is rejected.
            var negation = value as SqlNegate;
            if (negation != null)
            {
                negate = true;
                value = negation.Expr;
            }

            var literalExpr = value as SqlLiteralExpr;

            var literal = literalExpr?.Literal;

            if (literal == null)
            {
                return false;
            }

            int parsed;

            switch (literal.Kind)
            {
                case LiteralKind.Long:
                case LiteralKind.Integer:
                case LiteralKind.Blob:
                    // NumberStyles.None allows digits only, with no sign or hex prefix, and
                    // rejects values above int.MaxValue; a hex or binary literal whose text
                    // contains a prefix therefore fails here.
                    if (!int.TryParse(literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out parsed))
                    {
                        return false;
                    }
                    break;

                default:
                    return false;
            }

            if (negate)
            {
                // Negating a parsed value cannot overflow, because parsed is between 0 and
                // int.MaxValue.
                parsed = -parsed;
            }

            // -1 is kept as the unset value; -2 and lower are rejected.
            if (parsed < WaitForever)
            {
                return false;
            }

            milliseconds = parsed;

            return true;
        }
    }
}
