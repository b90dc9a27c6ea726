using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Renders grouped percent values as formatted text expressions.
    /// </summary>
    public static class TSqlGroupedPercentRendering
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private const string NegativeZeroPercent = "-0%";
        private const string ZeroPercent = "0%";
        private const string DoubleTypeName = "DOUBLE";
        /// <summary>
        /// The seventeen-digit format is used for the intermediate text; the fifteen-digit format
        /// does the final rounding in RoundToFifteenDigits.
        /// </summary>
        private const string SeventeenDigitScientificFormat = "S9.9999999999999999EEEE";
        private const string FifteenDigitScientificFormat = "S9.99999999999999EEEE";
        private const int MaxNumberPrecision = 38;
        /// <summary>
        /// The bounds are spelled as exact decimal literals so the comparisons do not go through a
        /// floating-point constant.
        /// </summary>
        private const string RoundsToZeroBound = "1e-3";
        private const string IntegralValueBound = "1e15";
        private const string ModelOverflowBound = "1e36";
        /// <summary>
        /// Values below the integral bound keep 22 decimal places before rounding to 17; at or
        /// above it, one place is kept and the result is rounded to an integer.
        /// </summary>
        private const int FractionalSourceScale = 22;
        private const int FractionalRoundedScale = 17;
        private const int IntegralSourceScale = 1;
        private const int IntegralRoundedScale = 0;
        private const SqlTypeAlias ScaledNumberTypeAlias = (SqlTypeAlias)379;

        /// <summary>
        /// Renders a percent value with the given format, replacing a negative zero result.
        /// </summary>
        public static SqlExpr RenderExact(SqlExpr value, string percentModel)
        {
            // Rounding can render a small negative value as -0%, which is rewritten to 0%.
            return ReplaceNegativeZero(ToChar(value, percentModel));
        }

        /// <summary>
        /// Renders a percent value by its runtime type: the DOUBLE rendering for DOUBLE values, otherwise the exact one.
        /// </summary>
        public static SqlExpr RenderByRuntimeType(SqlExpr value, string percentModel)
        {
            var runtimeType = Function(
                "TYPEOF",
                Sql.CastSpecification(
                    Sql.CastOperand(value),
                    Sql.CastTargetType(Sql.VariantType())));
            // The type is read at run time through VARIANT, so one expression serves both DOUBLE
            // and exact numeric inputs.
            var rendering = Function(
                "IFF",
                Sql.Eql(runtimeType, Sql.LiteralExpr(DoubleTypeName)),
                RenderDouble(value, percentModel),
                RenderExact(value, percentModel));
            return rendering;
        }

        /// <summary>
        /// Renders a DOUBLE percent value, rounding it to fifteen significant digits by magnitude.
        /// </summary>
        public static SqlExpr RenderDouble(SqlExpr value, string percentModel)
        {
            var options = new SqlCaseOption[]
            {
                Sql.CaseWhen(Sql.Lt(Abs(value), Bound(RoundsToZeroBound)), Sql.LiteralExpr(ZeroPercent)),
                Sql.CaseWhen(Sql.GtEq(Abs(value), Bound(ModelOverflowBound)), ToChar(value, percentModel)),
                Sql.CaseWhen(
                    Sql.Lt(Abs(value), Bound(IntegralValueBound)),
                    ReplaceNegativeZero(ToChar(RoundToFifteenDigits(
                        value,
                        FractionalSourceScale,
                        FractionalRoundedScale), percentModel))),
                Sql.CaseElse(ToChar(RoundToFifteenDigits(value, IntegralSourceScale, IntegralRoundedScale), percentModel)),
            };
            var rendering = Sql.CaseExpr(null, options);
            return rendering;
        }

        /// <summary>
        /// Rounds a value to fifteen significant digits: the value is cast to a scaled number, written in
        /// seventeen-digit scientific notation and parsed back, then written in fifteen-digit scientific
        /// notation and parsed with the rounded scale.
        /// </summary>
        public static SqlExpr RoundToFifteenDigits(SqlExpr value, int sourceScale, int roundedScale)
        {
            // The seventeen-digit pass comes first to fix the binary value to decimal text, and
            // the fifteen-digit pass then rounds that text; for example, 0.1 + 0.2 gives
            // 0.30000000000000004 and ends as 0.3.
            var roundedText = ParseScientific(
                ToChar(ParseScientific(
                    ToChar(
                        Sql.CastSpecification(
                            Sql.CastOperand(value),
                            Sql.CastTargetType(
                                Sql.SimpleDataType(
                                    Sql.TypeAliasKeyword(ScaledNumberTypeAlias),
                                    Sql.DataTypeSize(
                                        Sql.LiteralPrecision(MaxNumberPrecision),
                                        true,
                                        Sql.LiteralPrecision(sourceScale))))),
                        SeventeenDigitScientificFormat),
                    SeventeenDigitScientificFormat,
                    sourceScale),
                FifteenDigitScientificFormat),
                FifteenDigitScientificFormat,
                roundedScale);
            return roundedText;
        }

        /// <summary>
        /// Parses scientific text into a decimal with the given scale.
        /// </summary>
        /// <param name="text">The scientific text result.</param>
        /// <param name="format">The scientific format.</param>
        /// <param name="scale">The source or rounded scale.</param>
        /// <returns>The parsed DECIMAL result.</returns>
        private static SqlExpr ParseScientific(SqlExpr text, string format, int scale)
        {
            var parsed = Function(
                "TO_DECIMAL",
                text,
                Sql.LiteralExpr(format),
                Sql.SignedNumericLiteral(MaxNumberPrecision),
                Sql.SignedNumericLiteral(scale));
            return parsed;
        }

        private static SqlExpr ReplaceNegativeZero(SqlExpr rendering)
        {
            // Plain text replacement also changes any "-0%" found inside a longer rendering, such
            // as "-10%", into "10%" followed by the rest.
            return Function("REPLACE", rendering, Sql.LiteralExpr(NegativeZeroPercent), Sql.LiteralExpr(ZeroPercent));
        }

        /// <summary>
        /// Emits a formatted character conversion.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="format">The text format.</param>
        /// <returns>The formatted character conversion.</returns>
        private static SqlExpr ToChar(SqlExpr value, string format)
        {
            return Function("TO_CHAR", value, Sql.LiteralExpr(format));
        }

        /// <summary>
        /// Emits an absolute value.
        /// </summary>
        private static SqlExpr Abs(SqlExpr value)
        {
            return Function("ABS", value);
        }

        /// <summary>
        /// Creates a numeric boundary literal from its exact spelling.
        /// </summary>
        /// <param name="spelling">The exact decimal spelling.</param>
        /// <returns>The decimal boundary literal.</returns>
        private static SqlSignedNumericLiteral Bound(string spelling)
        {
            return Sql.SignedNumericLiteral(Sql.Literal(spelling, LiteralKind.Number));
        }

        /// <summary>
        /// Creates a function expression around existing expression arguments.
        /// </summary>
        /// <param name="name">The function name.</param>
        /// <param name="arguments">The arguments to pass.</param>
        /// <returns>The function expression.</returns>
        private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
        {
            var converted = arguments
                .Select(argument => Sql.Argument(argument))
                .ToArray<SqlArgumentBase>();
            return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(converted));
        }
    }
}
