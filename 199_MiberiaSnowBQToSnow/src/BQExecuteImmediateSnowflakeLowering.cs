/*
 * Rewrites a BigQuery EXECUTE IMMEDIATE node into statements Snowflake can run.
 * NormalizeAndLowerIfNeeded first wraps any USING list in parentheses. It then checks the body for
 * two things: an INTO clause, and any USING item that is more than a bare name. LowerIfNeeded acts
 * on those two flags in a fixed order: collect the INTO targets, lift non-name USING items into
 * LET variables, strip INTO, then emit either the bare EXECUTE or a resultset-and-cursor sequence.
 * All generated names share one suffix taken from a counter on the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Constants;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.BQ;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow 
{
    internal static class BQExecuteImmediateSnowflakeLowering
    {
        // Lowers EXECUTE IMMEDIATE into forms Snowflake accepts:
        // - USING items that are not plain name references are lifted into
        //   `LET __BQ_EXEC_BIND_<n>_<i> VARIANT := <expr>` declarations and referenced by name.
        // - An INTO clause is removed; the EXECUTE IMMEDIATE becomes the query of a RESULTSET,
        //   a cursor is declared over that resultset and OPEN / FETCH ... INTO / CLOSE follow.

        private static readonly SqlEmit SqlAst = SqlEmit.Instance;
        /// <summary>
        /// SqlAst builds the shared SQL nodes such as names, queries, and OPEN/FETCH/CLOSE
        /// statements. Sf builds Snowflake script nodes such as RESULTSET and cursor declarations
        /// and statement wrappers.
        /// </summary>
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// Parenthesizing happens whenever USING is present, even when no lowering follows. The
        /// returned statement can therefore differ from the input without gaining any new
        /// statements.
        /// </summary>
        public static SqlStat NormalizeAndLowerIfNeeded(SqlExecute execute, BQToSnowContext ctx)
        {
            var parenthesizedExecute = EnsureUsingParentheses(execute, ctx);
            var bodyExpr = (SqlExecuteBodyExpr)parenthesizedExecute.ExecuteBody;
            return LowerIfNeeded(
                parenthesizedExecute,
                ctx,
                needsIntoLowering: bodyExpr.IntoClause != null,
                needsUsingLiteralLift: NeedsUsingLiteralLift(bodyExpr));
        }

        internal static SqlExecuteBodyExpr ReplaceUsingClause(
            SqlExecuteBodyExpr bodyExpr,
            SqlUsing newUsing,
            BQToSnowContext ctx)
        {
            var newOptions = new List<SqlExecuteBodyOption>();
            foreach (var opt in bodyExpr.ExecuteOptions)
            {
                // Each USING option is replaced by the new one, and all other options keep their
                // positions.
                newOptions.Add(opt is SqlExecuteBodyUsing ? SqlAst.ExecuteBodyUsing(newUsing) : opt);
            }
            return bodyExpr.Copy(
                null,
                Sequence.Create(newOptions),
                ctx);
        }

        public static bool NeedsUsingLiteralLift(SqlExecuteBodyExpr bodyExpr)
        {
            var usingClause = bodyExpr.UsingClause?.UsingClause;
            if (usingClause == null)
                return false;

            // Returns true at the first USING item whose argument, after unwrapping one
            // SqlArgument layer, is not a single-name expression; items of other types are
            // skipped. Example: USING (x, 'a') gives true because of 'a', while USING (x, y) gives
            // false.
            foreach (var item in usingClause.Arguments)
            {
                if (item is SqlUsingItem us)
                {
                    var unwrapped = UnwrapUsingExpr(us.Argument);
                    if (!IsSnowflakeUsingBindReference(unwrapped))
                        return true;
                }
            }

            return false;
        }

        // Forces the USING argument list to be enclosed in parentheses.
        private static SqlExecute EnsureUsingParentheses(SqlExecute execute, BQToSnowContext ctx)
        {
            // Bodies that are not expression bodies, and bodies without USING, come back as the
            // same node.
            if (!(execute.ExecuteBody is SqlExecuteBodyExpr bodyExpr) || bodyExpr.UsingClause == null)
                return execute;

            var originalUsing = bodyExpr.UsingClause.UsingClause;

            // Preserve the USING list; only the parenthesis flags are set.
            var newUsing = originalUsing.Copy(
                true,
                originalUsing.Arguments,
                true,
                ctx);

            return execute.Copy(
                null,
                ReplaceUsingClause(bodyExpr, newUsing, ctx),
                ctx);
        }

        private static SqlStat LowerIfNeeded(
            SqlExecute execute,
            BQToSnowContext ctx,
            bool needsIntoLowering,
            bool needsUsingLiteralLift)
        {
            // With neither flag set, the input is returned unchanged and the counter does not
            // advance.
            if (!needsIntoLowering && !needsUsingLiteralLift)
                return execute;

            // Post-increment: the current value becomes this statement's suffix. A counter of 3
            // yields names ending in _3 here and leaves 4 for the next lowered statement.
            var statementSuffix = ctx.BqExecuteImmediateLoweringCounter++;
            var bodyExpr = (SqlExecuteBodyExpr)execute.ExecuteBody;
            List<SqlExpr> intoTargets = null;
            if (needsIntoLowering)
            {
                // Targets must be read before StripIntoClause runs, because afterwards the body no
                // longer carries them.
                intoTargets = CollectIntoTargetExpressions(bodyExpr.IntoClause.Into);
            }

            var loweredBody = bodyExpr;
            var statementsList = new List<ISqlStatement>();
            if (needsUsingLiteralLift)
            {
                // LET statements enter the list first, so the bind variables are declared before
                // the EXECUTE that references them.
                loweredBody = LiftUsingLiteralsToLetStatements(loweredBody, statementSuffix, ctx, statementsList);
            }

            if (needsIntoLowering)
            {
                loweredBody = StripIntoClause(loweredBody, ctx);
            }

            var loweredExecute = execute.Copy(null, loweredBody, ctx);
            if (needsIntoLowering && intoTargets != null)
            {
                AppendResultsetCursorIntoLowering(statementsList, loweredExecute, intoTargets, statementSuffix);
            }
            else
            {
                statementsList.Add(Sf.Stat(loweredExecute, true, default(Comments)));
            }

            if (statementsList.Count == 1)
                return (SqlStat)statementsList[0];

            // Trace: EXECUTE IMMEDIATE q INTO x USING (1, y) with suffix 3 produces six statements
            // in one compound. They are LET __BQ_EXEC_BIND_3_0, then RESULTSET __BQ_EXEC_RS_3 over
            // EXECUTE IMMEDIATE q USING (__BQ_EXEC_BIND_3_0, y), then cursor __BQ_EXEC_CUR_3,
            // OPEN, FETCH INTO x and CLOSE.
            return SqlAst.CompoundStat(
                (Sequence<ISqlStatement>)statementsList,
                null,
                null,
                default(Comments));
        }

        /// <summary>
        /// Appends five statements in dependency order. The resultset must exist before a cursor is
        /// declared over it, and the cursor must be opened before FETCH and closed last. Only one
        /// FETCH is issued, so a single row fills the targets.
        /// </summary>
        private static void AppendResultsetCursorIntoLowering(
            List<ISqlStatement> prelude,
            SqlExecute loweredExecute,
            List<SqlExpr> intoTargets,
            int statementSuffix)
        {
            // Both names reuse the statement suffix, which keeps them apart from those of other
            // lowered statements that draw from the same counter.
            var resultsetName = SqlAst.SimpleName($"__BQ_EXEC_RS_{statementSuffix}");
            var cursorName = SqlAst.SimpleName($"__BQ_EXEC_CUR_{statementSuffix}");

            var resultsetQuery = SqlAst.NestedQuery(loweredExecute, null, null, null, default(Comments));
            var resultsetDecl = Sf.ResultsetDeclaration(
				resultsetName,
				Sf.ColonAssign(default(Comments)),
				resultsetQuery,
				default(Comments));
            prelude.Add(Sf.Stat(Sf.InlineDeclaration(resultsetDecl, default(Comments)), true, default(Comments)));

            var cursorDecl = Sf.CursorDeclaration(
                cursorName,
                SqlAst.CursorSetQueryOrName(resultsetName),
                null,
                default(Comments));
            prelude.Add(Sf.Stat(Sf.InlineDeclaration(cursorDecl, default(Comments)), true, default(Comments)));

            prelude.Add(Sf.Stat(SqlAst.OpenStatement(cursorName, null, default(Comments)), true, default(Comments)));

            // Targets keep their INTO order, so the nth fetched column lands in the nth target.
            var fetchArgs = new List<SqlArgumentBase>(intoTargets.Count);
            foreach (var target in intoTargets)
            {
                fetchArgs.Add(SqlAst.Argument(target, true, default(Comments)));
            }

            var fetchInto = SqlAst.Into((Sequence<SqlArgumentBase, SqlComma>)fetchArgs, default(Comments));
            var fetchStatement = SqlAst.FetchStatement(
                SqlAst.FetchName(cursorName),
                null,
                SqlAst.FetchStatementInto(fetchInto),
                default(Comments));

            prelude.Add(Sf.Stat(fetchStatement, true, default(Comments)));
            prelude.Add(Sf.Stat(SqlAst.CloseStatement(SqlAst.CloseStatementName(cursorName), default(Comments)), true, default(Comments)));
        }

        private static SqlExecuteBodyExpr StripIntoClause(SqlExecuteBodyExpr bodyExpr, BQToSnowContext ctx)
        {
            // Every INTO option is dropped, and the remaining options keep their order.
            var newOptions = bodyExpr.ExecuteOptions
                .Where(o => !(o is SqlExecuteBodyInto))
                .ToList();
            return bodyExpr.Copy(
                null,
                Sequence.Create(newOptions),
                ctx);
        }

        // USING items that are not plain name references (literals and arbitrary
        // expressions) are lifted into LET VARIANT declarations and replaced by
        // references to those variables.

        private static SqlExecuteBodyExpr LiftUsingLiteralsToLetStatements(
            SqlExecuteBodyExpr bodyExpr,
            int statementSuffix,
            BQToSnowContext ctx,
            List<ISqlStatement> prelude)
        {
            // UsingClause is non-null here: this runs only when NeedsUsingLiteralLift returned
            // true, and that requires a USING clause.
            var usingClause = bodyExpr.UsingClause.UsingClause;
            var newItems = new List<ISqlUsingItem>();
            // Counts only lifted items. Under suffix 0, USING (a, 1, b + 2) names 1 as
            // __BQ_EXEC_BIND_0_0 and b + 2 as __BQ_EXEC_BIND_0_1, while a stays in place.
            var bindCounter = 0;

            foreach (var item in usingClause.Arguments)
            {
                if (!(item is SqlUsingItem us))
                {
                    newItems.Add(item);
                    continue;
                }

                var unwrapped = UnwrapUsingExpr(us.Argument);
                if (IsSnowflakeUsingBindReference(unwrapped))
                {
                    newItems.Add(us);
                    continue;
                }

                var bindName = SqlAst.SimpleName($"__BQ_EXEC_BIND_{statementSuffix}_{bindCounter}");
                bindCounter++;

                // The LET receives the unwrapped expression, so the SqlArgument wrapper does not
                // appear in the assigned value.
                var letStat = CreateLetVariant(bindName, unwrapped);
                prelude.Add(letStat);

                // The item is copied with its argument set to a reference to the new variable. The
                // USING list therefore keeps one entry per original item, in the same position.
                newItems.Add(us.Copy(
                    SqlAst.SingleNameExpr(bindName.GetName(NameFormat.SimpleQualified)),
                    ctx));
            }

            // Rebuild the USING clause with name references replacing the
            // lifted items.
            var newUsingSeq = newItems.ToSeq<ISqlUsingItem, SqlComma>();
            var newUsing = usingClause.Copy(
                true,
                newUsingSeq,
                true,
                ctx);

            return ReplaceUsingClause(bodyExpr, newUsing, ctx);
        }

        /// <summary>
        /// Constructs a Snowflake <c>LET &lt;name&gt; VARIANT := &lt;valueExpr&gt;</c> statement.
        /// </summary>
        private static SfStat CreateLetVariant(SqlName name, SqlExpr valueExpr)
        {
            var assignExpr = SqlAst.LocalVariableAssignExpression(
                SqlAst.AssignEqual(SqlAst.AssignOperator(AssignOperators.ColonAssign, default(Comments))),
                valueExpr);
            var localDecl = SqlAst.LocalVariableDeclare(
                SqlAst.NameList((Sequence<SqlName, SqlComma>)new List<SqlName> { name }),
                SqlAst.DataTypeAttribute(SqlAst.VariantType(default(Comments))),
                assignExpr);

            return Sf.Stat(Sf.InlineDeclaration(localDecl, default(Comments)), true, default(Comments));
        }
        private static List<SqlExpr> CollectIntoTargetExpressions(SqlInto into)
        {
            var targets = new List<SqlExpr>();
            // A SqlArgument contributes its inner expression and a bare expression is taken as is.
            // Any other argument kind is skipped.
            foreach (var arg in into.Arguments)
            {
                if (arg is SqlArgument argument)
                {
                    targets.Add(argument.Expr);
                    continue;
                }

                if (arg is SqlExpr expr)
                {
                    targets.Add(expr);
                }
            }

            return targets;
        }

        private static SqlExpr UnwrapUsingExpr(SqlExpr arg)
        {
            // Strips only one SqlArgument layer; any other expression is returned as given.
            if (!(arg is SqlArgument identity))
                return arg;
            return identity.Expr;
        }

        /// <summary>
        /// Any other expression, including literals, function calls and arithmetic, counts as not a
        /// bind reference and gets lifted into a LET.
        /// </summary>
        private static bool IsSnowflakeUsingBindReference(SqlExpr expr)
        {
            // Only plain single-name references are treated as bind references.
            return expr is SqlSingleNameExpr;
        }
    }
}
