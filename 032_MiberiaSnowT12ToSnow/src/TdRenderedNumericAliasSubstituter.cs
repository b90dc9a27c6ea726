/*
 * Rewrites a select list so that reads of certain column aliases are replaced by the operands
 * recorded for them in RenderedNumericAliasOperands. Apply keeps only aliases that
 * QueryColumnCollectionHelper accepts. It resolves them in dependency order so an alias built on
 * another alias is fully expanded, then substitutes into each select column once. A shared
 * value-read walk skips function names and the date-part argument of listed date functions, so a
 * unit label is not taken for an alias. Replacements that are not single terms get parentheses. If
 * the aliases read each other in a cycle, the body comes back unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdRenderedNumericAliasSubstituter
    {
        /// <summary>
        /// Maps a date function name, ignoring case, to the position of its date-part argument. For
        /// example, DATEADD(year, ...) has it at 0 and LAST_DAY(d, month) at 1. When that argument
        /// is a single name, ValueReads treats it as a label, not a read.
        /// </summary>
        private static readonly Dictionary<string, int> DatePartArgumentIndexes = new(StringComparer.OrdinalIgnoreCase)
        {
            ["EXTRACT"] = 0,
            ["DATEADD"] = 0,
            ["DATEDIFF"] = 0,
            ["DATE_PART"] = 0,
            ["DATE_TRUNC"] = 0,
            ["TIMESTAMPADD"] = 0,
            ["TIMESTAMPDIFF"] = 0,
            ["LAST_DAY"] = 1,
        };

        public static SqlSelectBody Apply(SqlSelectBody body, T12ToSnowReplacerContext ctx)
        {
            // The keys ignore case, so for two recorded names differing only in case the later
            // operand wins.
            var operands = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
            foreach (var (name, operand) in ctx.GetQueryContext().RenderedNumericAliasOperands)
            {
                if (QueryColumnCollectionHelper.IsReplaceableAliasColumn(name, ctx))
                {
                    operands[name] = operand;
                }
            }

            // With nothing to substitute, the original body is returned as is rather than copied.
            if (operands.Count == 0)
            {
                return body;
            }

            var resolved = ResolveOperands(operands, ctx);

            // Ref: resolved is null whenever an alias participates in a value-read cycle.
            if (resolved == null)
            {
                return body;
            }

            var columns = new List<SqlExpr>();
            foreach (var column in body.Columns)
            {
                // No alias is excluded here, so every resolved alias read in a column is replaced.
                columns.Add(SubstituteOnce(column, resolved, null, ctx));
            }

            return body.Copy(
                startOptions: null,
                columns: columns.ToSeq<SqlExpr, SqlComma>(),
                selectBodyClauses: null,
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Returns InOwnQuery at the first read of the name outside any subquery. Returns
        /// InNestedQueryOnly if the only reads sit inside nested select bodies, and None if there
        /// are no reads. For x + (SELECT x ...) the outer x gives InOwnQuery.
        /// </summary>
        public static TdAliasSelfRead ClassifySelfRead(SqlExpr operand, string name)
        {
            var result = TdAliasSelfRead.None;
            foreach (var (node, nested) in ValueReads(operand))
            {
                if (!string.Equals(SimpleName(node), name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (!nested)
                {
                    return TdAliasSelfRead.InOwnQuery;
                }

                result = TdAliasSelfRead.InNestedQueryOnly;
            }

            return result;
        }

        /// <summary>
        /// For each alias, this records which other aliases its operand reads. Each pass then
        /// resolves every alias whose dependencies are all resolved, substituting their resolved
        /// forms. Example: with a = b + 1 and b = 2, b resolves to 2 and a then becomes 2 + 1. A
        /// pass that resolves nothing ends the loop. Leftovers, as in a = b with b = a, make the
        /// result null.
        /// </summary>
        private static Dictionary<string, SqlExpr>? ResolveOperands(
            Dictionary<string, SqlExpr> operands,
            ICopyTrackerTokenSource copyTracker)
        {
            var pendingDependencies = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (var (name, operand) in operands)
            {
                var reads = ReadNames(operand);
                reads.IntersectWith(operands.Keys);
                // Dropping its own name lets a self-reading alias resolve; SubstituteOnce then
                // excludes that name so the self read stays in place.
                reads.Remove(name);
                pendingDependencies[name] = reads;
            }

            var resolved = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
            var progressed = true;
            while (pendingDependencies.Count > 0 && progressed)
            {
                progressed = false;
                // Iterates over a copy because entries are removed inside the loop. An alias can
                // still resolve in the same pass as the aliases it depends on.
                foreach (var (name, dependencies) in new List<KeyValuePair<string, HashSet<string>>>(pendingDependencies))
                {
                    if (!dependencies.IsSubsetOf(resolved.Keys))
                    {
                        continue;
                    }

                    resolved[name] = SubstituteOnce(operands[name], resolved, name, copyTracker);
                    pendingDependencies.Remove(name);
                    progressed = true;
                }
            }

            return pendingDependencies.Count > 0 ? null : resolved;
        }

        private static HashSet<string> ReadNames(SqlExpr expression)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (node, nested) in ValueReads(expression))
            {
                // Qualified reads such as t.x are yielded but not counted as alias dependencies.
                if (node is SqlSingleNameExpr)
                {
                    names.Add(SimpleName(node));
                }
            }

            return names;
        }

        private static IEnumerable<(SqlExprName Node, bool Nested)> ValueReads(SqlExpr expression)
        {
            // Labels are compared by reference, so only the exact function-name or date-part node
            // is skipped; the same text elsewhere is still a read.
            var labels = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            var pending = new Stack<(Compound Node, bool Nested)>();

            // Ref: the expression is walked with an explicit stack instead of recursing
            // through Children(). Direct DATE part column labels are inert and are not value reads.
            pending.Push((expression, false));

            while (pending.Count > 0)
            {
                var (node, nested) = pending.Pop();
                // Names are leaves here. They are yielded unless marked as labels, and their
                // children are not walked.
                if (node is SqlQualifiedNameExpr or SqlSingleNameExpr)
                {
                    if (!labels.Contains(node))
                    {
                        yield return ((SqlExprName)node, nested);
                    }
                    continue;
                }

                if (node is SqlFunctionExpr function)
                {
                    labels.Add(function.Name);
                    var functionName = FunctionArgumentUtils.GetFunctionName(function, NameFormat.Nice);
                    if (functionName != null &&
                        DatePartArgumentIndexes.TryGetValue(functionName, out var partIndex) &&
                        FunctionArgumentUtils.GetArgumentAt(function, partIndex) is { } argument &&
                        FunctionArgumentUtils.GetExpression<SqlSingleNameExpr>(argument) is { } partArgument)
                    {
                        labels.Add(partArgument);
                    }
                }

                foreach (var child in node.Children())
                {
                    // Nested turns true at the first SqlSelectBody and stays true below it,
                    // marking reads inside subqueries.
                    pending.Push((child, nested || child is SqlSelectBody));
                }
            }
        }

        private static string SimpleName(SqlExprName name)
        {
            // A null Nice name becomes an empty key instead of throwing.
            return CommonUtils.StripIdentifierDelimiters(name.GetName(NameFormat.Nice) ?? string.Empty);
        }

        private static SqlExpr SubstituteOnce(
            SqlExpr expression,
            Dictionary<string, SqlExpr> operands,
            string? excludedAlias,
            ICopyTrackerTokenSource copyTracker)
        {
            // Reads are collected first so the replacer touches only those exact nodes. Date parts
            // and function names, though also SqlSingleNameExpr, are left alone.
            var reads = new HashSet<SqlExprName>(ReferenceEqualityComparer.Instance);
            foreach (var (node, _) in ValueReads(expression))
            {
                reads.Add(node);
            }

            var searcher = new ReplaceSearcher();
            searcher.Spec = RSpec<ReplaceState>.New<SqlSingleNameExpr, ReplaceState, SqlExpr>(
                (name, _) =>
                {
                    var key = SimpleName(name);
                    // A name is replaced only if it is a value read, is not the excluded alias,
                    // and has a resolved operand; otherwise the node is returned unchanged.
                    if (reads.Contains(name) &&
                        !string.Equals(key, excludedAlias, StringComparison.OrdinalIgnoreCase) &&
                        operands.TryGetValue(key, out var operand))
                    {
                        return Grouped(operand);
                    }

                    return name;
                });

            var target = expression;
            searcher.Execute(
                ref target,
                Traversal.TopDown,
                new ReplaceState { CopyTracker = copyTracker });
            return target;
        }

        /// <summary>
        /// Returns false if any explicit cast in the tree wraps an operand that is not one term,
        /// such as a cast node over a + b. A cast over (a + b) or over a name passes.
        /// </summary>
        public static bool PrintsAsItsTree(SqlExpr operand)
        {
            var stack = new Stack<Compound>();
            stack.Push(operand);

            while (stack.Count > 0)
            {
                var node = stack.Pop();
                if (node is SqlExpr expression)
                {
                    var inner = DoubleColonOperand(expression);
                    if (inner != null && !IsOneTerm(inner))
                    {
                        return false;
                    }
                }

                foreach (var child in node.Children())
                {
                    stack.Push(child);
                }
            }

            return true;
        }

        private static SqlExpr Grouped(SqlExpr operand)
        {
            // Single terms are returned bare; anything else is wrapped, so a + b becomes (a + b)
            // while x::INT stays as is.
            if (IsOneTerm(operand))
            {
                return operand;
            }

            return SqlEmit.Instance.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(operand), default(Comments));
        }

        private static bool IsOneTerm(SqlExpr expression)
        {
            // Peels stacked explicit casts, so x::INT::VARCHAR is judged by x.
            while (DoubleColonOperand(expression) is { } inner)
            {
                expression = inner;
            }

            return expression is SqlExprName or SqlLiteralExpr or SqlFunctionExpr or SqlParenthesizedExpr or SqlCastSpecification;
        }

        private static SqlExpr? DoubleColonOperand(SqlExpr expression)
        {
            // Only the two explicit cast forms yield an inner operand; everything else, CAST
            // specifications included, gives null.
            return expression switch
            {
                SqlExplicitCast cast => cast.Expr,
                SqlExplicitLiteralCast literalCast => literalCast.Expr,
                _ => null,
            };
        }
    }
}
