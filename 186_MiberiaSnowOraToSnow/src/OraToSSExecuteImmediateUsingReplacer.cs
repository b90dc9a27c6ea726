/*
 * Rewrites an Oracle EXECUTE IMMEDIATE ... USING statement once its dynamic SQL has been resolved
 * to an analyzed branch. TryLowerAnalyzed gathers the parts through TryGetParts, which pairs each
 * translated USING item with the item at the same index in the origin node, because the translated
 * items may have had their IN/OUT modes removed. If the branch parses as an assignment with
 * exactly one OUT item, it becomes SELECT ... INTO statements. Otherwise, if the items are plain
 * names with at least one IN and no OUT, the printed SQL is re-emitted with a rebuilt USING
 * clause. In both cases the bind declarations collected from the translated items are attached to
 * the new statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Lowers Oracle EXECUTE IMMEDIATE with USING once its dynamic SQL has been resolved.
    /// A single OUT assignment becomes SELECT ... INTO statements; otherwise the resolved SQL
    /// text is emitted with the bind names as USING arguments.
    /// </summary>
    internal static class OraToSSExecuteImmediateUsingReplacer
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly OraEmit Ora = OraEmit.Instance;

        /// <summary>
        /// Returns true only when lowered is a new statement; on every false path lowered stays the
        /// original node. The assignment form is tried first because HasLowerableInputs rejects any
        /// OUT item.
        /// </summary>
        internal static bool TryLowerAnalyzed(
            SqlExecute node,
            OraToSnowContext ctx,
            IEwiProcessor ewiProcessor,
            out SqlStat lowered)
        {
            lowered = node;
            if (!TryGetParts(node, ctx, out var body, out var items, out var bindDeclarations, out var sqlText,
                out var analyzedBranch, out var bindPositions))
            {
                return false;
            }

            // TryGetParts declares these outputs as nullable, so they are checked here before they
            // are used as non-null.
            if (body == null || analyzedBranch == null)
            {
                return false;
            }

            if (TryGetAssignment(body, items, analyzedBranch, bindPositions, out var assignment))
            {
                lowered = LowerAssignment(items, assignment, ctx, ewiProcessor);
                // The hoisted declarations were attached to the replaced items, so they are moved
                // onto the statement that replaces them.
                AttachBindDeclarations(lowered, bindDeclarations, ctx);
                return true;
            }

            if (!HasLowerableInputs(items, bindPositions))
            {
                return false;
            }

            lowered = BuildInputOnly(node, body, items, sqlText, ctx);
            AttachBindDeclarations(lowered, bindDeclarations, ctx);
            return true;
        }

        private static void AttachBindDeclarations(SqlStat lowered, IEnumerable<SqlStat> declarations, OraToSnowContext ctx)
        {
            foreach (var declaration in declarations)
            {
                OraDecorations.AddUsingClauseBindDeclaration(lowered, ctx.ItemInstance, declaration);
            }
        }

        /// <summary>
        /// Accepts only when there is one bind position per item, every argument is a name, no item
        /// is OUT, at least one is IN, and every position falls in range. For example, (IN a, IN b)
        /// with positions [0, 1] passes, while (IN a, OUT b) fails.
        /// </summary>
        private static bool HasLowerableInputs(
            IReadOnlyList<OraPlUsingClauseItem> items,
            IReadOnlyList<int> bindPositions)
        {
            if (bindPositions.Count != items.Count)
            {
                return false;
            }

            // A clause made only of mode-less items has nothing to bind as input, so it is
            // rejected after the loop.
            var hasInput = false;
            foreach (var item in items)
            {
                if (item.Argument is not SqlExprName)
                {
                    return false;
                }

                // An OUT item cannot be re-emitted as a plain input.
                if (item.Out.HasValue)
                {
                    return false;
                }

                if (item.In.HasValue)
                {
                    hasInput = true;
                }
            }

            if (!hasInput)
            {
                return false;
            }

            // The positions are only range-checked here; BuildInputOnly keeps the items in their
            // original order.
            foreach (var position in bindPositions)
            {
                if (position < 0 || position >= items.Count)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies each item with both mode flags cleared and its argument kept, in clause order,
        /// and emits the resolved SQL text with them.
        /// </summary>
        private static SqlStat BuildInputOnly(
            SqlExecute execute,
            SqlExecuteBodyExpr body,
            IReadOnlyList<OraPlUsingClauseItem> items,
            string sql,
            OraToSnowContext ctx)
        {
            var targets = new List<ISqlUsingItem>();
            foreach (var item in items)
            {
                targets.Add(item.Copy(false, false, argument: item.Argument, trackerTokenSource: ctx));
            }

            return CreateExecute(execute, body, sql, targets, ctx);
        }

        /// <summary>
        /// Builds the inner USING from the items at InputPositions, in that order. The INTO target
        /// is the argument of the item at OutputPosition. For example, an Expression of "x + 1"
        /// yields the literal "SELECT x + 1".
        /// </summary>
        private static SqlStat LowerAssignment(
            IReadOnlyList<OraPlUsingClauseItem> items,
            OraExecuteImmediateAssignmentInfo assignment,
            OraToSnowContext ctx,
            IEwiProcessor ewiProcessor)
        {
            var innerUsingItems = new List<ISqlUsingItem>();
            foreach (var position in assignment.InputPositions)
            {
                var item = items[position];
                innerUsingItems.Add(item.Copy(false, false, argument: item.Argument, trackerTokenSource: ctx));
            }

            SqlExecuteBodyUsing? innerUsing = null;
            // When the expression takes no inputs, no USING option is passed and innerUsing stays
            // null.
            if (innerUsingItems.Count > 0)
            {
                innerUsing = Sql.ExecuteBodyUsing(
                    Sql.Using(
                        true,
                        new List<ISqlUsingItem>(innerUsingItems).ToSeq<ISqlUsingItem, SqlComma>(),
                        true));
            }

            var targetItem = items[assignment.OutputPosition];
            var intoClause = Sql.Into(new List<SqlArgumentBase> { Sql.Argument(targetItem.Argument, false) });
            var stats = OraExecuteImmediateSelectIntoExpand.CreateStatements(
                Sql.LiteralExpr(Sql.NlString("SELECT " + assignment.Expression)),
                innerUsing,
                intoClause,
                ctx,
                ewiProcessor,
                commentSource: null);
            // CreateStatements may return several statements, so they are wrapped in one compound
            // statement that can stand in for the single EXECUTE.
            return Sql.CompoundStat(new List<ISqlStatement>(stats));
        }

        /// <summary>
        /// Swaps the body expression for a literal holding sqlText and rebuilds the options in
        /// their original order. Each existing USING option is replaced by the new clause, or
        /// dropped when items is empty; all other options are kept as they are.
        /// </summary>
        private static SqlExecute CreateExecute(
            SqlExecute source,
            SqlExecuteBodyExpr body,
            string sqlText,
            IReadOnlyCollection<ISqlUsingItem> items,
            OraToSnowContext ctx)
        {
            var useClause = Sql.Using(
                true,
                new List<ISqlUsingItem>(items).ToSeq<ISqlUsingItem, SqlComma>(),
                true);
            var options = new List<SqlExecuteBodyOption>();
            foreach (var option in body.ExecuteOptions)
            {
                if (option is SqlExecuteBodyUsing)
                {
                    if (items.Count > 0)
                    {
                        options.Add(Sql.ExecuteBodyUsing(useClause));
                    }

                    continue;
                }

                options.Add(option);
            }

            var newBody = body.Copy(
                expr: Sql.LiteralExpr(Sql.NlString(sqlText)),
                executeOptions: Sequence.Create(options),
                trackerTokenSource: ctx);
            return source.Copy(executeBody: newBody, trackerTokenSource: ctx);
        }

        private static bool TryGetParts(
            SqlExecute execute,
            OraToSnowContext ctx,
            out SqlExecuteBodyExpr? body,
            out List<OraPlUsingClauseItem> items,
            out List<SqlStat> bindDeclarations,
            out string sqlText,
            out ICompound? analyzedBranch,
            out IReadOnlyList<int> bindPositions)
        {
            // Every output is set before any check, so each false return hands back empty
            // defaults.
            body = null;
            items = new List<OraPlUsingClauseItem>();
            bindDeclarations = new List<SqlStat>();
            sqlText = string.Empty;
            analyzedBranch = null;
            bindPositions = Array.Empty<int>();

            // Only EXECUTE IMMEDIATE with an expression body that has a USING clause qualifies.
            if (execute.ExecuteStart is not SqlExecuteImmediate ||
                execute.ExecuteBody is not SqlExecuteBodyExpr executeBody ||
                executeBody.UsingClause == null)
            {
                return false;
            }

            analyzedBranch = executeBody.Expr.GetResolvedDynamicSqlBranch(ctx.ItemInstance);
            if (analyzedBranch == null)
            {
                return false;
            }

            bindPositions = executeBody.Expr.GetDynamicSqlBindPositions(ctx.ItemInstance);
            var printed = CommonUtils.PrettyPrint(analyzedBranch, ctx.CurrentFileLocator);
            // A branch whose printed form still holds the BARE marker comment is declined instead
            // of being emitted as text.
            if (printed.Contains("/*<<BARE:", StringComparison.Ordinal))
            {
                return false;
            }

            // The remaining marker substrings are stripped and surrounding whitespace is trimmed,
            // which gives the SQL string that is emitted.
            sqlText = Miberia.Snow.Common.DynamicSql.Markers.MarkerCommentFilter.StripMarkerSubstrings(printed).Trim();
            Sequence<ISqlUsingItem, SqlComma> sourceItems;
            // The origin node supplies the original parameter modes. It must exist and have the
            // same number of USING arguments, so the two lists can be paired by index; otherwise
            // lowering is declined.
            if (OriginNodeLocator.FindOriginCounterpart(execute, ctx) is SqlExecute origin &&
                origin.ExecuteBody is SqlExecuteBodyExpr originBodyExpr &&
                originBodyExpr.UsingClause?.UsingClause is { } originUsing &&
                originUsing.Arguments.Count == executeBody.UsingClause.UsingClause.Arguments.Count)
            {
                sourceItems = originUsing.Arguments;
            }
            else
            {
                return false;
            }

            for (var i = 0; i < sourceItems.Count; i++)
            {
                // A non-Oracle USING item on either side at any index aborts the whole lowering.
                if (sourceItems[i] is not OraPlUsingClauseItem sourceItem ||
                    executeBody.UsingClause.UsingClause.Arguments[i] is not OraPlUsingClauseItem targetItem)
                {
                    return false;
                }

                // The argument comes from the translated item, normalized by
                // CreateLoweringArgument, and the IN/OUT flags come from the origin item.
                items.Add(Ora.PlUsingClauseItem(
                    CreateLoweringArgument(targetItem.Argument),
                    sourceItem.In.HasValue,
                    sourceItem.Out.HasValue));

                var declarations = targetItem.GetUsingClauseBindDeclarations(ctx.ItemInstance);
                if (declarations != null)
                {
                    bindDeclarations.AddRange(declarations);
                }
            }

            body = executeBody;
            // An empty pairing returns false, even though body has been set.
            return items.Count > 0;
        }

        /// <summary>
        /// A name argument is rebuilt as a single-name expression from its full name; any other
        /// expression passes through unchanged.
        /// </summary>
        private static SqlExpr CreateLoweringArgument(SqlExpr argument) =>
            argument is SqlExprName name
                ? Sql.SingleNameExpr((SqlIdent)name.GetName(NameFormat.Fullname))
                : argument;

        /// <summary>
        /// Matches only when the body has no INTO clause and no dynamic RETURNING, the parser
        /// recognizes an assignment, and the output item is an in-range OUT name. There must also
        /// be exactly one OUT item in the clause, and every input must be an in-range name that is
        /// not OUT-only. For example, (IN a, OUT b) with output 1 and inputs [0] matches, while
        /// (OUT a, OUT b) fails the count.
        /// </summary>
        private static bool TryGetAssignment(
            SqlExecuteBodyExpr body,
            IReadOnlyList<OraPlUsingClauseItem> items,
            ICompound analyzedBranch,
            IReadOnlyList<int> bindPositions,
            out OraExecuteImmediateAssignmentInfo assignment)
        {
            assignment = default;
            if (body.IntoClause != null || HasDynamicReturning(body))
            {
                return false;
            }

            if (!OraExecuteImmediateAssignmentParser.TryMatch(analyzedBranch, bindPositions, out assignment))
            {
                return false;
            }

            if (assignment.OutputPosition < 0 ||
                assignment.OutputPosition >= items.Count ||
                !items[assignment.OutputPosition].Out.HasValue ||
                items[assignment.OutputPosition].Argument is not SqlExprName)
            {
                return false;
            }

            if (CountOutItems(items) != 1)
            {
                return false;
            }

            foreach (var inputPosition in assignment.InputPositions)
            {
                // IN OUT items are accepted as inputs; only items that are OUT without IN are
                // refused.
                if (inputPosition < 0 ||
                    inputPosition >= items.Count ||
                    (items[inputPosition].Out.HasValue && !items[inputPosition].In.HasValue) ||
                    items[inputPosition].Argument is not SqlExprName)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool HasDynamicReturning(SqlExecuteBodyExpr body) =>
            body.ExecuteOptions.Any(option => option is OraPlDynamicReturningClause);

        /// <summary>
        /// Counts every item that has an OUT flag, IN OUT included, so an IN OUT input alongside
        /// the output makes the count two.
        /// </summary>
        private static int CountOutItems(IReadOnlyList<OraPlUsingClauseItem> items)
        {
            var count = 0;
            foreach (var item in items)
            {
                if (item.Out.HasValue)
                {
                    count++;
                }
            }

            return count;
        }
    }
}
