/*
 * Holds the shared matching logic for replacers keyed on EXTRACT. TryGetSecInnerExpr accepts a
 * call whose first argument is composite, whose date-part text is SEC, and which has a FROM
 * post-argument. It returns that composite and the FROM expression with its parentheses removed.
 * Subclasses then use the subtraction predicates to classify operands. An operand counts as a
 * timestamp if it is a timestamp literal, a cast to a timestamp type, or a name whose type
 * RSTypeSolver resolves to a timestamp. An operand counts as a numeric day offset if it is a
 * numeric literal or a numerically typed name.
 */
using System;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.RS.SymbolTable;

namespace Miberia.Snow.RSToSnow
{
    public abstract class RSExtractSecReplacerBase
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
    {
        /// <summary>
        /// Compared ignoring case, so "sec" and "Sec" also match.
        /// </summary>
        private const string Sec = "SEC";
        private readonly IPgExtractBuilder ExtractBuilder;

        protected RSExtractSecReplacerBase(IPgExtractBuilder extractBuilder)
        {
            ExtractBuilder = extractBuilder;
        }

        protected override object SelectionKey => "EXTRACT";

        protected string GetDatePartText(SqlCompositeArgument compositeArgument)
        {
            return ExtractBuilder.GetDatePartText(compositeArgument);
        }

        protected bool TryGetSecInnerExpr(
            SqlFunctionExpr node,
            out SqlExpr innerExpr,
            out SqlCompositeArgument? compositeArgument)
        {
            // Both outputs are reset first, so every false return leaves compositeArgument null;
            // callers should read innerExpr only after a true result.
            compositeArgument = null;
            innerExpr = null!;

            // Only the first argument is inspected; a non-composite first argument fails at once.
            if (node.ArgumentList.Arguments.First is not SqlCompositeArgument localCompositeArgument)
            {
                return false;
            }

            // A date-part text such as "SECOND" fails this equality test, because only the exact
            // text SEC is accepted.
            var dateParts = GetDatePartText(localCompositeArgument);
            if (!dateParts.Equals(Sec, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Without a FROM post-argument there is no source expression, so the match fails.
            var postArgument = localCompositeArgument.GetFirstPostArgumentOfType<SqlFromExprPostArgument>();
            if (postArgument == null)
            {
                return false;
            }

            compositeArgument = localCompositeArgument;
            // For EXTRACT(SEC FROM (a - b)) this yields the subtraction a - b itself, so callers
            // can type-test it directly.
            innerExpr = GetNonParenthesizedExpr(postArgument.Expr);
            return true;
        }

        /// <summary>
        /// True only when both sides of the subtraction classify as timestamps.
        /// </summary>
        protected bool IsTimestampDifferenceMinus(SqlMinus minus, RSToSnowContext ctx)
        {
            return IsTimestampMinusOperand(minus.Left, ctx) && IsTimestampMinusOperand(minus.Right, ctx);
        }

        /// <summary>
        /// Requires a timestamp on the left and a numeric day offset on the right.
        /// </summary>
        protected bool IsTimestampMinusDayOffset(SqlMinus minus, RSToSnowContext ctx)
        {
            return IsTimestampMinusOperand(minus.Left, ctx) && IsNumericDayOffset(minus.Right, ctx);
        }

        private bool IsNumericDayOffset(SqlExpr expr, RSToSnowContext ctx)
        {
            var nonParenthesizedExpr = GetNonParenthesizedExpr(expr);
            // The timestamp check runs first, so a timestamp-typed operand is never counted as a
            // numeric offset.
            if (IsTimestampMinusOperand(nonParenthesizedExpr, ctx))
            {
                return false;
            }

            // Signed numeric literals always count, plain literals count by their kind, and bare
            // names count by resolved type; anything else, such as a function call, does not.
            return nonParenthesizedExpr switch
            {
                SqlSignedNumericLiteral => true,
                SqlLiteralExpr { Literal: var literal } => IsNumericLiteralKind(literal.Kind),
                SqlSingleNameExpr => IsNumericResolvedExpr(nonParenthesizedExpr, ctx),
                _ => false
            };
        }

        private bool IsNumericResolvedExpr(SqlExpr expr, RSToSnowContext ctx)
        {
            // RSTypeSolver resolves the expression's type, looking names up through the context's
            // symbol resolver; an unresolved (null) type counts as non-numeric.
            var symbolType = RSTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key));
            return symbolType != null && IsNumericSymbolType(symbolType.Value);
        }

        /// <summary>
        /// Number and Real literal kinds count as numeric.
        /// </summary>
        private static bool IsNumericLiteralKind(LiteralKind kind)
        {
            return kind is LiteralKind.Number
                or LiteralKind.Number
                or LiteralKind.Number
                or LiteralKind.Real
                or LiteralKind.Real
                or LiteralKind.Number;
        }

        /// <summary>
        /// Integer, decimal and floating-point symbol types count as numeric.
        /// </summary>
        private static bool IsNumericSymbolType(SqlType type)
        {
            return type is SqlType.Integer
                or SqlType.Bigint
                or SqlType.Smallint
                or SqlType.Int
                or SqlType.Smallint
                or SqlType.Tinyint
                or SqlType.Decimal
                or SqlType.Numeric
                or SqlType.Float
                or SqlType.Double
                or SqlType.DoublePrecision
                or SqlType.Real;
        }

        private bool IsTimestampMinusOperand(SqlExpr expr, RSToSnowContext ctx)
        {
            var nonParenthesizedExpr = GetNonParenthesizedExpr(expr);
            // Names are judged by resolved type and timestamp literals always match. A cast
            // matches only when its target is a datetime type of the listed timestamp kinds.
            return nonParenthesizedExpr switch
            {
                SqlSingleNameExpr singleNameExpr => IsTimestampResolvedExpr(singleNameExpr, ctx),
                SqlTimestampLiteral => true,
                SqlCastSpecification
                {
                    Target: SqlCastTargetType { TypeTarget: SqlDateTimeType { DateTime: var dateType } }
                } => dateType is SqlTimestamp or SqlTimestampNTZ or SqlTimestamptzType,
                _ => false
            };
        }

        /// <summary>
        /// A null resolved type means the name is not treated as a timestamp.
        /// </summary>
        private bool IsTimestampResolvedExpr(SqlExpr expr, RSToSnowContext ctx)
        {
            var symbolType = RSTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key));
            return symbolType != null && IsTimestampSymbolType(symbolType.Value);
        }

        private static bool IsTimestampSymbolType(SqlType type)
        {
            // Only the listed timestamp variants and Timetz are accepted.
            return type is SqlType.Timestamp
                or SqlType.Timestampntz
                or SqlType.Timestamp_LTZ
                or SqlType.Timestamptz
                or SqlType.Timetz;
        }

        /// <summary>
        /// Unwraps nested parentheses recursively through the first inner expression, so ((x))
        /// becomes x.
        /// </summary>
        protected SqlExpr GetNonParenthesizedExpr(SqlExpr expr)
        {
            return expr is SqlParenthesizedExpr parenthesizedExpr
                ? GetNonParenthesizedExpr(parenthesizedExpr.Expr[0])
                : expr;
        }
    }
}
