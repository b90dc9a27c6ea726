namespace Miberia.Snow.T12ToSnow
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.SymbolTable;
    using Miberia.Common.SymbolTable;
    using Miberia.Common.SymbolTable.Interfaces;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.T12ToSnow.Functions;
    using Miberia.Snow.T12ToSnow.Utilities;
    using Miberia.Snow.Issues;
    using Miberia.T12Data.Script.Ast;
    using Miberia.T12Data.Script.Parser;
    using Miberia.T12Data.Sql.Ast;
    using Miberia.T12Data.Sql.Parser;
    using Miberia.T12Data.SymbolTable;
    using Miberia.TasksTests;
    using global::SnowFlake.Common.Script.Ast;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Converts a hexadecimal character literal to a Snowflake string literal.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class HexadecimalCharacterLiteral : TdSingleReplaceAstDelegate<TdHexadecimalCharacterLiteral, SqlLiteralExpr, T12ToSnowReplacerContext>
    {
        protected override SqlLiteralExpr NewNode(TdHexadecimalCharacterLiteral node, T12ToSnowReplacerContext ctx)
        {
            // The quotes are trimmed before conversion because the helper takes only the hex
            // digits; Trim removes every leading and trailing quote, not just one pair.
            string hexValue = Common.HexadecimalUtils.TdHexCharLiteralToSnowString(node.Literal.Text.Trim('\''));
            return SqlEmit.Instance.LiteralExpr(hexValue);
        }
    }

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdApproximateNumericLiteralReplacer : TdSingleReplaceAstDelegate<TdApproximateNumericLiteral, SqlLiteralExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Reports failure instead of throwing, so a literal that does not parse as a double is
        /// left to the caller with the original node in result.
        /// </summary>
        protected override bool ReplaceNode(TdApproximateNumericLiteral node, T12ToSnowReplacerContext ctx, out SqlLiteralExpr result)
        {
            SqlLiteralExpr newNode = node;
            bool success = true;

            try
            {
                // The mantissa, the E token and the exponent are joined back into one string, e.g.
                // "1.5" + "E" + "2" parses to 150, and the invariant culture keeps '.' as the
                // decimal separator on any machine.
                double transformedValue = double.Parse(node.Literal.Text + node.E.Text + node.Exponent.Literal.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
                // A value with no fractional part is emitted as an integer literal, so 1.5E2
                // becomes 150 rather than a float; 1.25E0 stays a float.
                AnsiSql.AST.LiteralKind literalKind = (transformedValue == Math.Truncate(transformedValue)) ? AnsiSql.AST.LiteralKind.Integer : AnsiSql.AST.LiteralKind.Float;
                newNode = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(transformedValue.ToString(CultureInfo.InvariantCulture), literalKind));
            }
            catch (Exception)
            {
                success = false;
            }

            result = newNode;
            return success;
        }
    }

    /// <summary>
    /// Converts backslash characters in string literals from Teradata format to a format compatible with Snowflake escaping rules.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdBackslashCharacterLiteralReplacer : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, T12ToSnowReplacerContext>
    {
        private const char Quote = '\'';
        private const string Backslash = "\\";
        private const string EscapedBackslash = "\\\\";

        /// <summary>
        /// Applies only when the source spelling of the literal holds a backslash and the literal
        /// is not an argument whose spelling another replacer keeps or re-encodes, so backslashes
        /// are never doubled twice.
        /// </summary>
        protected override bool IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext context)
        {
            if (base.IsApplicable(node, context))
            {
                string body = SourceSpelledBody(node, context);
                if (body != null && body.Contains(Backslash))
                {
                    return !IsSpellingOwnedArgument(node, context);
                }
            }

            return false;
        }

        protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
        {
            string body = SourceSpelledBody(node, ctx);
            var literal = node.Literal;

            if (body is null || literal is null)
            {
                return node;
            }

            // Each backslash is doubled so the target reads it as a literal character, e.g. 'a\b'
            // becomes 'a\\b'.
            string escaped = Quote + body.Replace(Backslash, EscapedBackslash) + Quote;
            return node.Copy(Sql.Literal(escaped, literal.Kind), ctx);
        }

        /// <summary>
        /// Returns the text between the quotes only for a plain SqlLiteralExpr whose token text
        /// still matches its source span length; subclasses, unquoted text, or text already
        /// rewritten by another replacer give null.
        /// </summary>
        private static string SourceSpelledBody(SqlLiteralExpr node, T12ToSnowReplacerContext context)
        {
            if (node.GetType() != typeof(SqlLiteralExpr) ||
                node.Literal is not { } literal ||
                literal.Text is not { Length: >= 2 } raw ||
                raw[0] != Quote ||
                raw[^1] != Quote)
            {
                return null;
            }

            // A span length differing from the token text means the literal no longer matches what
            // was written in the source, so it is skipped.
            if (!literal.GetLocation(context.CurrentFileLocator, out FullLocation location) ||
                !location.IsValid ||
                location.Offset2 - location.Offset1 != raw.Length)
            {
                return null;
            }

            return raw[1..^1];
        }

        /// <summary>
        /// True when the literal is an argument position that a regexp or UDF replacer owns, either
        /// as the direct argument of the nearest function or anywhere inside an argument that a
        /// regexp function re-encodes.
        /// </summary>
        private static bool IsSpellingOwnedArgument(SqlLiteralExpr node, T12ToSnowReplacerContext context)
        {
            var parents = context.GetParents();

            bool ParentsContain(SqlExpr expr)
            {
                foreach (var item in parents)
                {
                    if (ReferenceEquals(item, expr))
                    {
                        return true;
                    }
                }

                return false;
            }

            // First checks only the nearest argument and function, and only when that argument is
            // the literal itself.
            var argument = parents.FirstOfType<SqlArgument>(context);
            if (argument?.Expr is SqlLiteralExpr)
            {
                var directFunction = parents.FirstOfType<SqlFunctionExpr>(context);
                if (directFunction is not null)
                {
                    var directArgs = directFunction.ArgumentList.Arguments;
                    for (int idx = 0; idx < directArgs.Count; idx++)
                    {
                        if (ReferenceEquals(directArgs[idx], argument))
                        {
                            if (TdRegexpFunctionReplacer.ReencodesLiteralArgument(directFunction, idx) ||
                                TdUdfSReplaceFunctionReplacer.KeepsLiteralArgumentSpelling(directFunction, idx) ||
                                TdRegexpSubstrGplReplacerBase.KeepsLiteralArgumentSpelling(
                                    directFunction,
                                    idx,
                                    context.ItemInstance))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // Then walks every enclosing function, because a re-encoded argument may wrap the
            // literal inside a larger expression.
            foreach (var item in parents)
            {
                if (item is SqlFunctionExpr function && function.ArgumentList is not null)
                {
                    var args = function.ArgumentList.Arguments;
                    for (int idx = 0; idx < args.Count; idx++)
                    {
                        if (TdRegexpFunctionReplacer.ReencodesLiteralArgument(function, idx) &&
                            args[idx] is SqlArgument arg &&
                            arg.Expr is { } argExpr &&
                            (ReferenceEquals(argExpr, node) || ParentsContain(argExpr)))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Converts a char literal with a character set prefix to Snowflake compatible string.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCharsetSuffixedCharacterLiteralReplacer : TdSingleReplaceAstDelegate<TdCharsetSuffixedCharacterLiteral, SqlLiteralExpr, T12ToSnowReplacerContext>
    {
        // This tree's scanner gives the token as _CHARSET'body' (045 Scanner: the set name, then a single-quoted string).
        private const char Quote = '\'';
        
        protected override SqlLiteralExpr NewNode(TdCharsetSuffixedCharacterLiteral node, T12ToSnowReplacerContext ctx)
        {
            return SqlEmit.Instance.LiteralExpr(GetValue(node.Literal.Text));
        }
        
        private static string GetValue(string tokenText)
        {
            // No quoted body (a single quote or none at all): the token text is returned unchanged.
            var start = tokenText.IndexOf(Quote);
            var end = tokenText.LastIndexOf(Quote);
            if (end <= start)
            {
                return tokenText;
            }

            // The body between the first and the last quote is taken, doubled quotes collapse to
            // one, trailing spaces are dropped, then it is escaped for a string literal.
            return tokenText.Substring(start + 1, end - start - 1).Replace("''", "'").TrimEnd(' ').EscapeForSnowflakeStringLiteral();
        }
    }

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdHexadecimalByteLiteralReplacer : TdSingleReplaceAstDelegate<TdHexadecimalByteLiteral, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override SqlExpr NewNode(TdHexadecimalByteLiteral node, T12ToSnowReplacerContext ctx)
        {
            SqlExpr expr;
            var sql = Sql;
            string hexValue = Common.HexadecimalUtils.FixCharacterHexadecimalValues(node.Literal.Text.Trim('\''));
            var hexLiteral = sql.LiteralExpr(sql.Literal(hexValue));
            // The hex text is wrapped in TO_BINARY only when the context asks for it; otherwise
            // the bare string literal is returned.
            if (ctx.ShouldAddToBinary)
            {
                var args = new List<SqlArgumentBase>{
                    sql.Argument(hexLiteral)};
            
                expr = sql.FunctionExpr(sql.SingleNameExpr("TO_BINARY"), sql.ArgumentList(args));
            }
            else
            {
                expr = hexLiteral;
            }


            return expr;
        }
    }

    /// <summary>
    /// Transform the node to adjust Interval Literals.
    /// Non supported transformation has an EWI associated with it.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdIntervalLiteralComparisonReplacer : SingleReplaceAstDelegate<SqlIntervalLiteral, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string NotSupportedNodeName = "INTERVAL COMPARISON";


        // Literlas in evaluation operations should always be interval literals not numeric.
        // Copied from regarding Literals transformation because this is as they execute first.
        public override PriorityLevel SCPriority => PriorityLevel.TDTTT0_Very_Low;

        /// <summary>
        /// Only interval literals that are the direct operand of an evaluation operation are
        /// flagged; nothing is rewritten.
        /// </summary>
        protected override bool IsApplicable(SqlIntervalLiteral node, T12ToSnowReplacerContext context)
        {
            // CASE: INTERVAL COMPARISON
            return context.IsEvaluationOperationDirectParent;
        }

        protected override SqlExpr NewNode(SqlIntervalLiteral node, T12ToSnowReplacerContext ctx)
        {
            // CASE: INTERVAL COMPARISON
            var transformedNode = node;
            // The node is returned as is with an unsupported-feature marker placed after it.
            EwiProcessor.AddEwiDecoration(
                transformedNode,
                ctx,
                IssueName.UnsupportedFeature,
                CommentPos.After,
                NotSupportedNodeName
            );
            return transformedNode;
        }
    }

    /// <summary>
    /// Transform the node to Snowflake equivalent time span syntax.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdIntervalLiteralReplacer : TdIntervalLiteralReplaceAstDelegate<SqlIntervalLiteral, SqlIntervalLiteral>
    {
        // Literlas in evaluation operations should always be interval literals not numeric.
        // Copied from regarding Literals transformation because this is as they execute first.
        public override PriorityLevel SCPriority => PriorityLevel.TDTTT0_Very_Low;

        /// <summary>
        /// Determines whether the given Interval Literal node requires transformation.
        /// Only the nearest plus or minus operation among the parents is considered.
        /// The interval literal is applicable when it has no interval qualifier, or when
        /// the arguments of that operation are not both evaluated as interval literals.
        /// </summary>
        /// <param name="node">The interval literal node to be checked.</param>
        /// <param name="context">The current replacer context.</param>
        /// <returns>
        /// True if the interval literal needs transformation; otherwise, false.
        /// </returns>
        protected override bool IsApplicable(SqlIntervalLiteral node, T12ToSnowReplacerContext context, out TdIntervalToSnowLocalContext localCtx)
        {
            localCtx = default;

            // The first plus or minus found among the parents decides; later ancestors are not
            // checked.
            foreach (var parent in context.GetParents())
            {
                if (parent is SqlCalculationOperation calOperation
                    && (calOperation is SqlMinus || calOperation is SqlPlus))
                {
                    if (!node.IntervalQualifier.HasValue)
                    {
                        return true;
                    }

                    // When both operands are already intervals the literal is left alone;
                    // AreBothInterval also fills localCtx for the replacement.
                    return !this.AreBothInterval(calOperation, context, ref localCtx);
                }
            }
            return false;
        }

        protected override bool ReplaceNode(SqlIntervalLiteral node, T12ToSnowReplacerContext ctx, ref TdIntervalToSnowLocalContext localCtx, out SqlIntervalLiteral result)
        {
            // A literal without a qualifier is accepted unchanged and counted as a successful
            // replacement.
            if (!node.IntervalQualifier.HasValue)
            {
                result = node;
                return true;
            }
            // Only an explicit "-" sign makes the generated interval negative; a missing or "+"
            // sign keeps it positive.
            var isNegative = node.Sign.HasValue && node.Sign.Value.Operator.Text.Equals("-");

            var transformedNode = TdIntervalLiteralGenerationUtils.GenerateSnowflakeIntervalLiteral(node.Literal, node.IntervalQualifier.Value, isNegative);
            result = transformedNode;
            // A null from the generator reports failure so the original node stays.
            return transformedNode != null;
        }
    }
}
