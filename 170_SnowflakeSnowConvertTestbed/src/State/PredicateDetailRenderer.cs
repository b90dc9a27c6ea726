/*
 * Turns a WHERE comparison into a one-line detail string plus structured operands, either from an
 * expression tree with fallback text (RenderBranch) or from separate column, operator and value
 * parts (RenderPredicate). Both entry points build RenderedOperand pairs, each a structured
 * operand plus its display text or null when it could not be rendered, and hand them to Compose.
 * Compose chooses a layout by operator shape: unary null tests, IN lists, BETWEEN ranges, or
 * binary comparisons. An operand that cannot be displayed produces the fallback text when it is
 * usable, or else a rendering that ends in the unresolved token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Snowflake.SnowConvert.Testbed.State
{
    /// <summary>
    /// Renders a WHERE comparison as a single detail string together with its structured
    /// operands.
    /// </summary>
    internal sealed class PredicateDetailRenderer
    {
        private const string CountFn = "COUNT";
        /// <summary>
        /// Placeholder written into detail text where an operand has no display.
        /// </summary>
        private const string UnresolvedToken = "<unresolved>";

        /// <summary>
        /// Renders a warehouse canonical comparison branch. A null predicate or a non-comparison
        /// category falls back to the given fallback text.
        /// </summary>
        public PredicateDetail RenderBranch(ExprState? predicate, string fallbackText)
        {
            if (predicate is not { } comparison
                || comparison.GetCategory() != ExprCategory.Comparison)
                return new PredicateDetail(fallbackText, null, null, [], false);

            // Null args are treated as empty, so left is null and Compose returns the usable
            // fallback text or an empty detail.
            var args = comparison.Args ?? [];
            var left = args.Count > 0 ? RenderOperand(args[0]) : (RenderedOperand?)null;
            var right = new List<RenderedOperand>();
            // Every argument after the first becomes a right operand; the non-list layouts in
            // Compose display at most the first one or two.
            for (var i = 1; i < args.Count; i++)
                right.Add(RenderOperand(args[i]));

            // The operator is normalized before Compose, because Compose matches operator
            // spellings exactly and is case-sensitive.
            return Compose(PredicateOperators.Normalize(comparison.Op), left, right, fallbackText);
        }

        /// <summary>
        /// Renders a SQLFlow searchcondition comparison from its column, operator, and value
        /// elements. Each value renders as a literal; without values the value expression is
        /// rendered. No fallback text is used, so a missing operand yields an incomplete rendering.
        /// </summary>
        public PredicateDetail RenderPredicate(
            string column,
            string op,
            IReadOnlyList<string> values,
            ExprState? value)
        {
            var left = ColumnOperand(column);
            var right = new List<RenderedOperand>();
            // Literal values take precedence: when both values and an expression are given, the
            // expression is ignored.
            if (values.Count > 0)
                right.AddRange(values.Select(LiteralOperand));
            else if (value is not null)
                right.Add(RenderOperand(value));

            // With no values and a null value, right is empty, so the result is "column op
            // <unresolved>".
            return Compose(PredicateOperators.Normalize(op), left, right, fallbackText: null);
        }

        /// <summary>
        /// An operand whose display is missing collapses the detail to the fallback text — or,
        /// without one, to an incomplete rendering carrying the unresolved token. A comparison
        /// without the operands its operator needs renders incompletely.
        /// </summary>
        private static PredicateDetail Compose(
            string op,
            RenderedOperand? left,
            IReadOnlyList<RenderedOperand> right,
            string? fallbackText)
        {
            var rightOperands = right.Select(r => r.Operand).ToList();
            // The snapshot holds every right operand, including ones the detail string does not
            // show. It is passed to each result except the IS NULL forms.
            IReadOnlyList<UnsolvedOperand> rightSnapshot = [.. rightOperands];

            // A missing left display ends rendering here, but the left and right operands are
            // still reported.
            if (left is not { Display: { } leftText })
            {
                return new PredicateDetail(
                    CompleteFallback(fallbackText) ?? string.Empty,
                    left?.Operand,
                    op,
                    rightSnapshot,
                    false);
            }

            if (op is "IS NULL" or "IS NOT NULL")
                return new PredicateDetail($"{leftText} {op}", left.Value.Operand, op, [], false);

            if (op is "IN" or "NOT IN")
            {
                if (right.Count == 0)
                    return Incomplete(leftText, op, left.Value.Operand, rightSnapshot, fallbackText);

                // Items are joined with a bare comma, so operands a and 1 give "x IN (a,1)"; an
                // item that could not be rendered appears as the unresolved token instead of
                // failing the whole list.
                var values = string.Join(",", right.Select(r => r.Display ?? UnresolvedToken));
                return new PredicateDetail(
                    $"{leftText} {op} ({values})",
                    left.Value.Operand,
                    op,
                    rightSnapshot,
                    false);
            }

            if (op == "BETWEEN")
            {
                // Only the first two operands are displayed; any extras appear only in the
                // snapshot.
                if (right.Count < 2)
                    return Incomplete(leftText, op, left.Value.Operand, rightSnapshot, fallbackText);

                var lower = right[0].Display ?? UnresolvedToken;
                var upper = right[1].Display ?? UnresolvedToken;
                return new PredicateDetail(
                    $"{leftText} {op} {lower} AND {upper}",
                    left.Value.Operand,
                    op,
                    rightSnapshot,
                    false);
            }

            // Binary operators display only the first right operand, and an unrendered one makes
            // the whole rendering incomplete.
            if (right.Count == 0 || right[0].Display is not { } rightText)
                return Incomplete(leftText, op, left.Value.Operand, rightSnapshot, fallbackText);

            // Marks comparisons whose two sides render identically, such as "a = a", using ordinal
            // comparison.
            var identityUnresolved =
                string.Equals(leftText, rightText, StringComparison.Ordinal);
            return new PredicateDetail(
                $"{leftText} {op} {rightText}",
                left.Value.Operand,
                op,
                rightSnapshot,
                identityUnresolved);
        }

        /// <summary>
        /// Usable fallback text takes priority over the synthesized "left op &lt;unresolved&gt;"
        /// form.
        /// </summary>
        private static PredicateDetail Incomplete(
            string leftText,
            string op,
            UnsolvedOperand left,
            IReadOnlyList<UnsolvedOperand> right,
            string? fallbackText) =>
            new(
                CompleteFallback(fallbackText) ?? $"{leftText} {op} {UnresolvedToken}",
                left,
                op,
                right,
                false);

        /// <summary>
        /// A missing fallback, or one ending in a bare relational operator, is partial and never
        /// the completed predicate.
        /// </summary>
        private static string? CompleteFallback(string? fallbackText) =>
            fallbackText is { Length: > 0 } text && !EndsWithBareRelationalOperator(text)
                ? text
                : null;

        /// <summary>
        /// Trailing whitespace is trimmed first, so "x &gt;= " counts as ending in '='.
        /// </summary>
        private static bool EndsWithBareRelationalOperator(string text)
        {
            var trimmed = text.TrimEnd();
            return trimmed.EndsWith('=') || trimmed.EndsWith('<') || trimmed.EndsWith('>');
        }

        /// <summary>
        /// A node whose required field is missing falls through to the unresolved case with a null
        /// display; for example, a col node without Column does this, and it keeps node.Raw as its
        /// raw value.
        /// </summary>
        private RenderedOperand RenderOperand(ExprState node) =>
            node.Op switch
            {
                "col" when node.Column is { } column =>
                    new RenderedOperand(new UnsolvedOperand(
                        "column", null, column, null, null, null), column),
                "lit" =>
                    LiteralOperand(node.Literal ?? string.Empty),
                "param" when node.Parameter is { } parameter =>
                    new RenderedOperand(new UnsolvedOperand(
                        "param", null, null, parameter, null, null), parameter),
                "fn" or "cast" or "convert" when node.Fn is { } fn =>
                    FunctionOperand(fn, node.Args ?? []),
                "count" when node.Table is { } table =>
                    new RenderedOperand(new UnsolvedOperand(
                            "fn", null, null, null, CountFn, null),
                        $"{CountFn}({table})"),
                _ => new RenderedOperand(new UnsolvedOperand(
                    "unresolved", node.Raw, null, null, null, null), null),
            };

        private RenderedOperand FunctionOperand(string fn, IReadOnlyList<ExprState> args)
        {
            // Arguments are rendered recursively, so nested functions build the same operand tree.
            var rendered = args.Select(RenderOperand).ToList();
            var operand = new UnsolvedOperand(
                "fn",
                null,
                null,
                null,
                fn,
                [.. rendered.Select(r => r.Operand)]);

            // One undisplayable argument makes the whole call undisplayable, while its structured
            // arguments are kept.
            if (rendered.Any(r => r.Display is null))
                return new RenderedOperand(operand, null);

            var arguments = string.Join(", ", rendered.Select(r => r.Display!));
            return new RenderedOperand(operand, $"{fn}({arguments})");
        }

        private static RenderedOperand ColumnOperand(string column) =>
            new(new UnsolvedOperand("column", null, column, null, null, null), column);

        private static RenderedOperand LiteralOperand(string raw)
        {
            // The literal is first dequoted by SqlStringLiteral.Dequote; that unquoted value is
            // what the operand stores.
            var bare = SqlStringLiteral.Dequote(raw);
            // Non-numeric text is wrapped in single quotes with embedded quotes doubled, so
            // O'Brien becomes 'O''Brien'.
            var display = LooksNumericOrTemporal(bare) ? bare : $"'{bare.Replace("'", "''")}'";
            return new RenderedOperand(
                new UnsolvedOperand("literal", bare, null, null, null, null),
                display);
        }

        /// <summary>
        /// Numbers count only if they round-trip unchanged: "42" passes, but "007" re-formats as
        /// "7" and "1.50" as "1.5", so both are quoted unless DateOnly.TryParse accepts them under
        /// the invariant culture.
        /// </summary>
        private static bool LooksNumericOrTemporal(string bare) =>
            (long.TryParse(bare, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer) &&
             integer.ToString(CultureInfo.InvariantCulture) == bare) ||
            (double.TryParse(bare, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) &&
             !double.IsNaN(number) &&
             !double.IsInfinity(number) &&
             number.ToString(CultureInfo.InvariantCulture) == bare) ||
            DateOnly.TryParse(bare, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);

        /// <summary>
        /// A null Display means the operand could not be rendered as text.
        /// </summary>
        private readonly record struct RenderedOperand(UnsolvedOperand Operand, string? Display);
    }

    /// <summary>
    /// The rendering of one WHERE comparison: the detail string, the left operand, the
    /// normalized operator, the right operands, and whether both sides rendered to the same text.
    /// </summary>
    internal readonly record struct PredicateDetail(
        string Detail,
        UnsolvedOperand? Left,
        string? Op,
        IReadOnlyList<UnsolvedOperand> Right,
        bool OperandIdentityUnresolved);
}
