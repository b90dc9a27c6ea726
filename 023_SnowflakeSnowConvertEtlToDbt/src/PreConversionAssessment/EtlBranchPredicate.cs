using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.SsisExpr.Parser;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.Snow.Assessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment
{
    internal static class EtlBranchPredicate
    {
        /// <summary>
        /// Parses an SSIS predicate expression. Null on failure; never throws.
        /// </summary>
        internal static SsisExpr.AST.SsisExprExpression ParseSsis(string predicateText)
        {
            // Any parser exception becomes null, so callers must treat null as "unparseable" as
            // well as "absent".
            try
            {
                var parser = new SsisExprParser();
                return parser.ParseExpr(predicateText, CancellationToken.None);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Parses an Informatica predicate expression. Null on failure; never throws.
        /// </summary>
        internal static InfExpr.AST.InfExprExpression ParseInfPc(string predicateText)
        {
            try
            {
                var parser = new InfExprParser();
                return parser.ParseExpr(predicateText, CancellationToken.None);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Tree of a predicate decomposed without a column resolver. Null when there is no condition.
        /// </summary>
        internal static PredicateNode Decompose(IDecomposableExpr condition, string predicateText)
        {
            if (condition == null)
            {
                return null;
            }

            // With no resolver, column leaves keep whatever default naming the expression's own
            // decomposition uses.
            return condition.DecomposePredicate(predicateText, null).Root;
        }

        /// <summary>
        /// Tree of a predicate with column names kept bare and mapping variables folded to values.
        /// </summary>
        internal static PredicateNode DecomposeBare(IDecomposableExpr condition, string predicateText)
        {
            return DecomposeWithMappingVariables(condition, predicateText, (bareName, _) => bareName)?.Root;
        }

        /// <summary>
        /// Tree of a predicate with column names written <c>Table.Column</c> through the stage's <see cref="ResolvedColumnRef"/>.
        /// </summary>
        internal static PredicateNode DecomposeQualified(
            IDecomposableExpr condition,
            string predicateText,
            IReadOnlyList<ResolvedColumnRef> resolvedColumns)
        {
            return DecomposeQualifiedWithDiagnostics(condition, predicateText, resolvedColumns)?.Root;
        }

        /// <summary>
        /// <see cref="DecomposeQualified"/> returning the whole decomposition rather than only its root.
        /// </summary>
        internal static PredicateDecomposition DecomposeQualifiedWithDiagnostics(
            IDecomposableExpr condition,
            string predicateText,
            IReadOnlyList<ResolvedColumnRef> resolvedColumns)
        {
            return DecomposeWithMappingVariables(condition, predicateText, (bareName, _) => Qualify(bareName, resolvedColumns));
        }

        /// <summary>
        /// Tree of a predicate with column names taken in the source-qualified form the expression supplies.
        /// </summary>
        internal static PredicateNode DecomposeSourceQualified(IDecomposableExpr condition, string predicateText)
        {
            if (condition == null)
            {
                return null;
            }

            // Mapping variables are not folded here; every operand, $$Name included, takes the
            // source-qualified form.
            return condition.DecomposePredicate(predicateText, (_, sourceQualified) => sourceQualified).Root;
        }

        /// <summary>
        /// Tree of a predicate with column names written <c>Table.Column</c> through the resolution keyed by the operand's written form.
        /// Operands that do not resolve to a table stay bare.
        /// </summary>
        internal static PredicateNode DecomposeWrittenQualified(
            IDecomposableExpr condition, string predicateText, IReadOnlyDictionary<string, ResolvedColumnRef> byWritten)
        {
            return DecomposeWithMappingVariables(
                condition,
                predicateText,
                (bareName, written) => QualifyWritten(bareName, written, byWritten))?.Root;
        }

        /// <summary>
        /// The column operands a predicate references, bare name and written form, distinct and in first-appearance order.
        /// Mapping variables are not listed.
        /// </summary>
        internal static IReadOnlyList<(string BareName, string Written)> ReferencedOperands(IDecomposableExpr condition, string predicateText)
        {
            var operands = new List<(string BareName, string Written)>();
            // The resolver runs once per leaf operand, so it doubles as a visitor; returning the
            // bare name leaves the tree itself unchanged.
            DecomposeWithMappingVariables(condition, predicateText, (bareName, written) =>
            {
                // A missing written form falls back to the bare name, so the pair is never half
                // null.
                operands.Add((bareName, written ?? bareName));
                return bareName;
            });
            // Distinct compares both parts with ordinal, case-sensitive equality, so "Col" and
            // "col" remain separate entries, unlike ReferencedColumns.
            return operands.Distinct().ToList();
        }

        /// <summary>
        /// Anchored at both ends, so "$$Rate" matches but "$$Rate + 1" or "x$$Rate" does not; \w
        /// allows letters, digits and underscore.
        /// </summary>
        private static readonly Regex MappingVariablePattern = new(@"^\$\$\w+$", RegexOptions.Compiled);

        /// <summary>
        /// True for a name in mapping-variable syntax (<c>$$Name</c>), which is a value, not a column.
        /// </summary>
        private static bool IsMappingVariable(string name)
        {
            return name != null && MappingVariablePattern.IsMatch(name);
        }

        /// <summary>
        /// Decomposes a predicate with mapping-variable leaves as values and every other leaf operand through <paramref name="resolveColumn"/>, which decides how a column survives.
        /// </summary>
        private static PredicateDecomposition DecomposeWithMappingVariables(
            IDecomposableExpr condition, string predicateText, Func<string, string, string> resolveColumn)
        {
            // Mapping-variable names resolve to null, which marks the leaf as a value rather than
            // a column; every resolver sees only real column operands.
            string column(string bareName, string written) => IsMappingVariable(bareName) ? null : resolveColumn(bareName, written);

            // Mapping variables may also be quoted (WHERE x = '$$Name'); fold those to values too.
            if (condition is SqlExpr sqlExpr)
            {
                // Only SQL expressions get the unquoted-literal hook, so a quoted '$$Name' in an
                // SSIS or Informatica condition stays a plain string literal.
                return sqlExpr.DecomposePredicate(predicateText, column, LikePatternSyntax.Standard, unquoted => ReadQuotedMappingVariable(unquoted));
            }

            // A null condition gives a null decomposition, which the callers pass on through
            // ?.Root.
            return condition?.DecomposePredicate(predicateText, column);
        }

        private static ValueNode ReadQuotedMappingVariable(string unquoted)
        {
            // A null result leaves the literal as an ordinary string; only a full $$Name match
            // becomes a parameter reference, so 'a$$B' stays text.
            return IsMappingVariable(unquoted) ? ValueNode.ParameterRef(unquoted, unquoted) : null;
        }

        /// <summary>
        /// A predicate operand qualified through the resolution keyed by its written form (or its bare name when there is none).
        /// </summary>
        private static string QualifyWritten(
            string bareName, string written, IReadOnlyDictionary<string, ResolvedColumnRef> byWritten)
        {
            // The lookup key is the written form, or the bare name when there is none; an unknown
            // key or a null table keeps the operand bare.
            if (!byWritten.TryGetValue(written ?? bareName, out var resolved) || resolved.Table == null)
            {
                return bareName;
            }

            return $"{resolved.Table}.{resolved.Column}";
        }

        /// <summary>
        /// A predicate operand qualified from the resolved column with the same unbracketed name.
        /// </summary>
        private static string Qualify(string bareName, IReadOnlyList<ResolvedColumnRef> resolvedColumns)
        {
            // A null result means no usable bare name, and the operand is returned unchanged
            // instead of being matched.
            var bare = OperandNames.Unbracketed(bareName);
            if (bare == null)
            {
                return bareName;
            }

            // The first match wins, so two resolved columns with the same unbracketed name on
            // different tables always qualify to the earlier one.
            var resolved = resolvedColumns.FirstOrDefault(c => string.Equals(OperandNames.Unbracketed(c.Column), bare, StringComparison.OrdinalIgnoreCase));
            // Writes the resolved column's own spelling, so bare "[amt]" resolving to Column "Amt"
            // on table "T" becomes "T.Amt".
            return resolved?.Table == null ? bareName : $"{resolved.Table}.{resolved.Column}";
        }

        /// <summary>
        /// Distinct columns referenced by the decomposed predicate, in first-appearance order.
        /// </summary>
        internal static IReadOnlyList<string> ReferencedColumns(PredicateNode node)
        {
            var acc = new List<string>();
            Collect(node, acc);
            // Duplicates are removed ignoring case, and the first spelling seen is the one kept.
            return acc.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        private static void Collect(PredicateNode node, List<string> acc)
        {
            if (node == null)
            {
                return;
            }
            if (node.Columns != null)
            {
                acc.AddRange(node.Columns);
            }
            if (node.Children != null)
            {
                foreach (var child in node.Children)
                {
                    Collect(child, acc);
                }
            }
        }
    }
}
