using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Replacer for REGEXP_LIKE and REGEXP_EXTRACT functions.
    /// REGEXP_LIKE: Transforms to Snowflake REGEXP_LIKE with pattern wrapping for partial matching.
    /// REGEXP_EXTRACT: Transforms to Snowflake REGEXP_SUBSTR with appropriate options.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrRegexpFunctionsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// Wrapper pattern for Druid REGEXP_LIKE (partial match semantics).
        /// Druid's REGEXP_LIKE behaves like Java's find() method — checks if pattern exists anywhere in string.
        /// Wrapping with .*(pattern).* emulates this partial matching behavior in Snowflake.
        /// </summary>
        private const string WrapPrefix = ".*(";
        /// <summary>
        /// The parentheses group the whole original pattern, so an alternation such as a|b stays
        /// inside the wildcards as .*(a|b).* instead of binding to them.
        /// </summary>
        private const string WrapSuffix = ").*";

        /// <summary>
        /// REGEXP_SUBSTR extract-match parameter ("e").
        /// </summary>
        private const string ExtractParameter = "e";

        protected override object[] GetSelectionKeys()
        {
            return new object[] { "REGEXP_LIKE", "REGEXP_EXTRACT" };
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // Check function name case-insensitively to handle various cases (RegExp_Like, etc.)
            var funcName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.Simple).ToUpperInvariant();

            switch (funcName)
            {
                case "REGEXP_LIKE":
                    return TransformRegexpLike(node, ctx);

                case "REGEXP_EXTRACT":
                    return TransformRegexpExtract(node);

                default:
                    return node;
            }
        }

        /// <summary>
        /// Wraps pattern with .*(pattern).* for partial matching emulation.
        /// For literals, adds wraps at compile-time. For dynamic expressions, uses
        /// runtime string concatenation.
        /// </summary>
        private static SqlExpr WrapPatternForPartialMatch(SqlExpr pattern)
        {
            // If pattern is a string literal, wrap it at compile-time
            if (pattern is SqlLiteralExpr literal && DrSqlHelper.IsStringLiteralKind(literal.Literal.Kind))
            {
                // Remove quotes, wrap, and re-add quotes: '......'
                var content = LiteralEmitterUtils.RemoveMultipleQuotes(literal.Literal.Text);
                // The wrapped text is produced with Sql.LiteralExpr. Quote characters still inside
                // the content are not re-escaped here.
                var wrapped = Sql.LiteralExpr(WrapPrefix + content + WrapSuffix);
                return wrapped;
            }

            // For dynamic expressions, use runtime concatenation: '.*(' || pattern || ').*'
            var prefixExpr = Sql.LiteralExpr(WrapPrefix);
            var suffixExpr = Sql.LiteralExpr(WrapSuffix);
            // The concatenation is built as ('.*(' || pattern) || ').*', which keeps the order
            // prefix, pattern, suffix.
            return Sql.Concatenation(
                Sql.Concatenation(prefixExpr, pattern),
                suffixExpr);
        }

        /// <summary>
        /// Transform Druid REGEXP_EXTRACT to Snowflake REGEXP_SUBSTR.
        /// REGEXP_EXTRACT(string, pattern) → REGEXP_SUBSTR(string, pattern)
        /// REGEXP_EXTRACT(string, pattern, index) → REGEXP_SUBSTR(string, pattern, 1, 1, 'e', index)
        /// Note: 'e' parameter returns the given capture group if pattern contains groups.
        /// </summary>
        private static SqlExpr TransformRegexpExtract(SqlFunctionExpr node)
        {
            var argCount = node.ArgumentList.Arguments.Count;
            // A one-argument call has no pattern and is left as is, with no warning.
            if (argCount < 2)
                return node;

            // Get arguments
            var source = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();
            var pattern = FunctionArgumentUtils.GetArgumentAt(node, 1)?.GetExpression();

            if (source == null || pattern == null)
                return node;

            // Build target: REGEXP_SUBSTR(source, pattern)
            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(source),
                Sql.Argument(pattern)
            };

            // Check if there's an explicit index parameter (3rd argument)
            if (argCount >= 3)
            {
                // Preserve the explicit index as group: REGEXP_SUBSTR(source, pattern, 1, 1, 'e', index)
                var indexExpr = FunctionArgumentUtils.GetArgumentAt(node, 2)?.GetExpression();
                // Position 1 and occurrence 1 must be given so the 'e' flag and the group index
                // can be placed in their positional slots. Arguments past the third are dropped.
                if (indexExpr != null)
                {
                    args.Add(Sql.Argument(Sql.SignedNumericLiteral(1)));  // position: 1 (start of string)
                    args.Add(Sql.Argument(Sql.SignedNumericLiteral(1)));  // occurrence: 1 (first occurrence)
                    args.Add(Sql.Argument(Sql.LiteralExpr(ExtractParameter))); // extract_match: 'e'
                    args.Add(Sql.Argument(indexExpr));                     // group: preserve original
                }
            }

            // Create target function
            var target = Sql.FunctionExpr(
                Sql.SingleNameExpr("REGEXP_SUBSTR"),
                Sql.ArgumentList(args));

            return target;
        }

        /// <summary>
        /// Transform Druid REGEXP_LIKE to Snowflake REGEXP_LIKE with partial matching wrap.
        /// </summary>
        private SqlExpr TransformRegexpLike(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            // Any other arity, including a third flags argument, leaves the call unconverted and
            // without a warning.
            if (node.ArgumentList.Arguments.Count != 2)
                return node;

            var source = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();
            var pattern = FunctionArgumentUtils.GetArgumentAt(node, 1)?.GetExpression();

            if (source == null || pattern == null)
                return node;

            // Build target: REGEXP_LIKE(source, '.*(pattern).*')
            var target = Sql.FunctionExpr(
                Sql.SingleNameExpr("REGEXP_LIKE"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(source),
                    Sql.Argument(WrapPatternForPartialMatch(pattern))
                })
            );

            // Apply EWI annotation; replaced node is tracked by the EWI processor.
            EwiProcessor.AddEwiDecoration(target, ctx, IssueName.DR_REGEXP_LIKE_PARTIAL_MATCH, Zenletia.Common.AST.CommentPos.Left);

            return target;
        }
    }
}
