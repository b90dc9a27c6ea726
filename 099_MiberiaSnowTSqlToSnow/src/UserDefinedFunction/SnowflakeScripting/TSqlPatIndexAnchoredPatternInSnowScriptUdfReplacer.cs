using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Rewrites a <c>PATINDEX</c> inside a Snowflake Scripting UDF whose pattern is a constant string literal
    /// into a <c>REGEXP_INSTR</c>. A fixed-width search argument is right padded to its declared width first.
    /// Any call that cannot be read this way is left to the base replacer.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlPatIndexAnchoredPatternInSnowScriptUdfReplacer
        : TSqlPatIndexReplacer
    {
        // regexp_instr is case-sensitive for implicit-collation text and `.` does not cross a newline, while
        // PATINDEX is case-insensitive under its default collation and `%` crosses newlines, so both are matched
        // explicitly.
        private const string CaseInsensitiveDotAllFlags = "is";

        // A fixed-width search argument is right padded with this character up to its declared width.
        private const string PadCharacter = " ";

        /// <summary>
        /// The pattern is the first argument of PATINDEX and the searched value the second.
        /// </summary>
        private const int PatternArgumentIndex = 0;
        private const int SearchArgumentIndex = 1;
        /// <summary>
        /// Upper bound for a declared fixed width; a larger or zero width is not padded and the
        /// call is left to the base replacer.
        /// </summary>
        private const long MaxFixedWidth = 8000L;

        /// <summary>
        /// Medium priority lets this replacer try a literal pattern before the lower-priority
        /// character-class replacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        // True when the argument is the pattern of a PATINDEX call that this replacer inlines.
        public static bool InlinesLiteralPattern(SqlFunctionExpr function, SqlArgument argument, TSqlToSnowContext context)
        {
            string regex;
            int _;
            // The pattern argument is matched by reference, so only the exact argument node of
            // this call counts.
            return function.CompareFunctionName("PATINDEX", StringComparison.OrdinalIgnoreCase)
                && function.GetArgumentAt<SqlArgument>(PatternArgumentIndex) == argument
                && TryReadAnchoredCall(function, context, out regex, out _);
        }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            string regex;
            int fixedWidth;
            return TryReadAnchoredCall(node, context, out regex, out fixedWidth);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var functionSource = node;
            // The pattern is read from the node as it stood before other rewrites, since by now
            // its literal or types may have been changed.
            if (ctx.OriginalNode as SqlFunctionExpr is var original && original != null)
            {
                functionSource = original;
            }

            string regex;
            int fixedWidth;
            if (!TryReadAnchoredCall(functionSource, ctx, out regex, out fixedWidth))
            {
                // A call that fails the checks on the original node keeps the base translation
                // rather than a partial inline form.
                return base.NewNode(node, ctx);
            }

            // The searched value is taken from the current node so that rewrites already applied
            // to it are kept.
            var searched = node.ArgumentList.Arguments[SearchArgumentIndex].ToRegularArgument().Expr;
            var pattern = Sql.LiteralExpr(SnowScriptUdfHelperInlineExpr.ToScriptingLiteralBody(regex));

            // Example: a CHAR(10) value 'abc' becomes RPAD(value, 10, ' '), so a pattern ending in
            // spaces matches as in SQL Server.
            return TSqlPatIndexInliner.BuildRegexpInstr(PadToWidth(searched, fixedWidth), pattern, CaseInsensitiveDotAllFlags);
        }

        private static bool TryReadAnchoredCall(SqlFunctionExpr function, TSqlToSnowContext context, out string regex, out int fixedWidth)
        {
            regex = string.Empty;
            fixedWidth = 0;

            // Only a two-argument call inside a Snowflake Scripting UDF is inlined.
            if (!context.IsUdfUseInSnowScriptUDF || function.ArgumentList.Arguments.Count != 2)
            {
                return false;
            }

            var pattern = function.GetArgumentAt<SqlArgument>(PatternArgumentIndex)?.Expr;
            if (pattern == null
                || !TryReadPatternText(pattern, out var patternText, out var patternIsUnicode))
            {
                return false;
            }

            var searchType = function.GetArgumentAt<SqlArgument>(SearchArgumentIndex)?.Expr;
            if (searchType == null
                || !TryReadSearchType(searchType, context, out fixedWidth, out var searchIsUnicode))
            {
                return false;
            }

            // The pattern is translated as non-Unicode only when both the pattern and the searched
            // value are non-Unicode.
            return TSqlPatIndexInliner.TryTranslateAnchoredPattern(patternText, !patternIsUnicode && !searchIsUnicode, out regex);
        }

        // A national literal is read as Unicode text, an ordinary string literal as non-Unicode text.
        private static bool TryReadPatternText(SqlExpr pattern, out string patternText, out bool isUnicode)
        {
            switch (pattern)
            {
                case SqlNLiteralExpr nationalLiteral:
                    patternText = TSqlStringLiteral.ReadValue(nationalLiteral.LiteralValue.Text);
                    isUnicode = true;
                    return true;
                // A quoted-string literal is accepted as a pattern, while the padding check counts
                // only a plain string literal.
                case SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.QuotedString } literal:
                    patternText = TSqlStringLiteral.ReadValue(literal.Literal.Text);
                    isUnicode = false;
                    return true;
                default:
                    patternText = string.Empty;
                    isUnicode = false;
                    return false;
            }
        }

        private static bool TryReadSearchType(SqlExpr searchExpr, TSqlToSnowContext context, out int fixedWidth, out bool isUnicode)
        {
            fixedWidth = 0;
            isUnicode = false;

            SqlSymbolType searchType = TSqlTypeSolver.Instance.GetType(
                searchExpr,
                key => context.SymbolResolver.GetSymbol(key),
                recursionContext: null);
            if (searchType == null)
            {
                return false;
            }

            // Unicode is decided from the type before the varying or fixed-width branch, so both
            // branches report it.
            isUnicode = UnicodeCharacterTypes.Contains(searchType.Value);

            // A varying string is accepted only when its source is known to carry no fixed-width padding.
            if (TSqlPatIndexInliner.VaryingCharacterTypes.Contains(searchType.Value))
            {
                // A varying string keeps a fixed width of zero, so it is never padded.
                return HasNoFixedWidthPadding(searchExpr, context);
            }

            if (!FixedWidthCharacterTypes.Contains(searchType.Value) || searchType.Size is not { HasPrecision: true } size)
            {
                return false;
            }

            // Only a declared width from 1 to 8000 is padded.
            if (size.Precision <= 0 || size.Precision > MaxFixedWidth)
            {
                return false;
            }

            // The range check above keeps the precision within 1 to 8000, so the conversion cannot
            // overflow.
            fixedWidth = Convert.ToInt32(size.Precision);
            return true;
        }

        private static readonly HashSet<SqlType> UnicodeCharacterTypes = new()
        {
            SqlType.NVarchar,
            SqlType.NText,
            SqlType.NCharVarying,
            SqlType.NChar,
            SqlType.NChar,
        };

        private static readonly HashSet<SqlType> FixedWidthCharacterTypes = new()
        {
            SqlType.Char,
            SqlType.Character,
            SqlType.NChar,
            SqlType.NChar,
        };

        // Functions that only change the letter case or take a bounded slice keep the intended width.
        private static readonly string[] PaddingPreservingFunctions =
            ["SUBSTRING", "LEFT", "RIGHT", "UPPER", "LOWER"];

        // Looks through case and slicing functions to the source of the searched value: only a string literal
        // or a variable of a varying character type is known to carry no trailing padding.
        private static bool HasNoFixedWidthPadding(SqlExpr searchExpr, TSqlToSnowContext context)
        {
            var source = searchExpr;
            while (source is SqlFunctionExpr function
                && Array.Exists(PaddingPreservingFunctions, name => function.CompareFunctionName(name, StringComparison.OrdinalIgnoreCase)))
            {
                // A slicing or case function without a first argument stops the walk, and the
                // function itself is then judged as the source.
                if (function.GetArgumentAt<SqlArgument>(0)?.Expr is not { } nested)
                {
                    break;
                }

                source = nested;
            }

            return source switch
            {
                SqlNLiteralExpr => true,
                SqlLiteralExpr { Literal.Kind: LiteralKind.String } => true,
                TSqlAtNameExpr parameter => TSqlTypeSolver.Instance.GetType(
                        parameter,
                        key => context.SymbolResolver.GetSymbol(key),
                        recursionContext: null) is { Value: var type }
                        && TSqlPatIndexInliner.VaryingCharacterTypes.Contains(type),
                _ => false,
            };
        }

        // Right pads a fixed-width search argument to its declared width, the way SQL Server stores it.
        private static SqlExpr PadToWidth(SqlExpr searchExpr, int fixedWidth)
        {
            // Zero marks a varying search value, which is passed through unpadded.
            if (fixedWidth == 0)
            {
                return searchExpr;
            }

            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(searchExpr),
                Sql.Argument(Sql.SignedNumericLiteral(fixedWidth)),
                Sql.Argument(Sql.LiteralExpr(PadCharacter)),
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("RPAD"),
                Sql.ArgumentList(arguments));
        }
    }
}
