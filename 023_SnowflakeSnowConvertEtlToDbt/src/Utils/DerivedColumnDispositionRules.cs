using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.Utils
{
    /// <summary>
    /// Rules to handle the standard Derived Column transformation. Dispositions are set per
    /// column, and a column can name RedirectRow to send failed rows to the error output
    /// instead of failing the component.
    /// </summary>
    /// <remarks>
    /// A row can fail in two places: in the calculation, when the expression raises an error,
    /// and when the computed value is stored into a column that is too short. A component only
    /// splits when every redirecting column is covered, and when at least one of them has a
    /// conversion SQL can check. Any other mix keeps the FailComponent behavior.
    /// </remarks>
    public static class DerivedColumnDispositionRules
    {
        /// <summary>
        /// The name of the Derived Column's error output.
        /// </summary>
        public const string ErrorOutputGroup = "Derived Column Error Output";
        /// <summary>
        /// The property name is compared with ordinal equality, so a property spelled with
        /// different casing is not found and the column is skipped as having no expression.
        /// </summary>
        private const string FriendlyExpression = "FriendlyExpression";
        private const string WstrType = "wstr";
        private const string NumericType = "NUMERIC";
        private const string DecimalType = "DECIMAL";

        /// <summary>
        /// SSIS output column types holding text. Only these get a truncation check against
        /// their length.
        /// </summary>
        private static readonly HashSet<string> StringTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "str",
            "wstr"
        };

        /// <summary>
        /// SSIS output column types without a measured length. Truncation on them cannot be
        /// checked.
        /// </summary>
        private static readonly HashSet<string> UnmeasuredLengthTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "bytes",
            "image",
            "text",
            "ntext"
        };

        /// <summary>
        /// SSIS functions that cannot fail when their arguments cannot fail.
        /// </summary>
        private static readonly HashSet<string> NonFailingFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "UPPER",
            "LOWER",
            "TRIM",
            "LTRIM",
            "RTRIM",
            "REPLACENULL"
        };

        /// <summary>
        /// Returns whether a Derived Column component can hand a failed row to its own Error Output.
        /// </summary>
        public static bool ShouldSplit(IReadOnlyCollection<DerivedColumnRedirect> redirects)
        {
            // An empty list never splits. A single uncovered column keeps the whole component on
            // FailComponent, even when the other columns are covered. A list whose columns are all
            // covered only because their expressions cannot fail does not split either, because
            // nothing in SQL would route a row to the error output.
            return redirects.Count > 0 && redirects.All(redirect => redirect.IsCovered) &&
                // At least one column must have a conversion that SQL can check.
                redirects.Any(redirect => redirect.Cast != null || redirect.Truncation != null);
        }

        /// <summary>
        /// Collects every derived column that redirects rows on error or on truncation.
        /// </summary>
        public static IReadOnlyList<DerivedColumnRedirect> BuildRedirects(DtsxComponent component)
        {
            // Input columns are scanned as well as output columns, because a derived column that
            // replaces an input column keeps its expression and dispositions on the input column.
            var inputColumns = component.Inputs.SelectMany(input => input.InputColumns.Columns).ToList();

            // The types of the input columns by name, so a cast over an input column knows its
            // source type.
            var inputTypes = inputColumns
                .Select(column => (Name: column.CachedName.Value?.Value.AsString(), Type: column.CachedDataType.Value?.Value.AsString()))
                .Where(column => column.Name != null && column.Type != null)
                .DistinctBy(column => column.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(column => column.Name, column => column.Type, StringComparer.OrdinalIgnoreCase);

            var redirects = new List<DerivedColumnRedirect>();

            // Columns with no FriendlyExpression and columns that do not redirect add nothing, so
            // the list can be shorter than the number of columns.
            foreach (var column in inputColumns)
            {
                var expression = ExpressionText(column.Properties);
                AddRedirect(redirects, expression, column.CachedDataType.Value?.Value.AsString(),
                    column.CachedLength.Value?.Value.AsString(),
                    column.ErrorRowDisposition.Value?.Value.AsString(), column.TruncationRowDisposition.Value?.Value.AsString(),
                    inputTypes);
            }

            // Output columns of every output other than the error output can redirect as well.
            foreach (var column in component.Outputs
                         .Where(output => !(bool)output.IsErrorOut && output.OutputColumns.HasValue)
                         .SelectMany(output => output.OutputColumns.Value.Columns))
            {
                var expression = ExpressionText(column.Properties.Value?.Properties);
                AddRedirect(redirects, expression, column.DataType.Value?.Value.AsString(),
                    column.Length.Value?.Value.AsString(),
                    column.ErrorRowDisposition.Value?.Value.AsString(), column.TruncationRowDisposition.Value?.Value.AsString(),
                    inputTypes);
            }

            return redirects;
        }

        /// <summary>
        /// Returns the FriendlyExpression of a derived column, if it has one.
        /// </summary>
        private static string? ExpressionText(IEnumerable<DtsxProperty>? properties)
        {
            // SingleOrDefault throws when a column carries two FriendlyExpression properties, and
            // it yields null when there is none.
            return properties?
                .SingleOrDefault(property => property.Name.Value.AsString() == FriendlyExpression)?
                .TextContents.Value.AsString();
        }

        /// <summary>
        /// Builds one predicate per redirected column, each describing whether a row would have
        /// redirected on that column.
        /// </summary>
        public static List<SqlExpr> BuildRedirectPredicates(IEnumerable<DerivedColumnRedirect> redirects, Func<string, SqlExpr> translate)
        {
            var predicates = new List<SqlExpr>();

            foreach (var redirect in redirects)
            {
                // A redirect can add zero, one or two predicates. The cast and the truncation are
                // checked separately, so the predicates no longer line up one to one with the
                // redirects.
                if (redirect?.Cast is { } cast && redirect.CastOperand is { } castOperand
                    && DataConvertDispositionRules.BuildRedirectPredicate(cast,
                        () => translate(castOperand)) is { } castPredicate)
                {
                    predicates.Add(castPredicate);
                }

                // The truncation check translates the whole expression, not only the cast operand,
                // because it is the final stored value that must fit the output length.
                if (redirect.Truncation is { } truncation
                    && DataConvertDispositionRules.BuildRedirectPredicate(truncation,
                        () => translate(redirect.Expression)) is { } truncationPredicate)
                {
                    predicates.Add(truncationPredicate);
                }
            }

            return predicates;
        }

        /// <summary>
        /// Builds the SQL value of the cast of a redirected column, or null when it has no cast.
        /// </summary>
        public static SqlExpr? BuildSuccessValue(DerivedColumnRedirect redirect, Func<string, SqlExpr> translate)
        {
            if (redirect is { Cast: { } cast, CastOperand: { } castOperand })
            {
                // The value is built from the cast operand alone. Parentheses around the cast were
                // stripped when it was recognized, so only a bare cast over a column ever reaches
                // this point.
                return DataConvertDispositionRules.BuildValue(cast, () => translate(castOperand), true);
            }

            return null;
        }

        private static void AddRedirect(List<DerivedColumnRedirect> redirects, string? expression, string? outputType, string? outputLength, string? errorDisposition, string? truncationDisposition, IReadOnlyDictionary<string, string> inputTypes)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return;
            }

            var redirect = Analyze(expression, outputType, outputLength, errorDisposition, truncationDisposition, inputTypes);
            if (redirect != null)
            {
                redirects.Add(redirect);
            }
        }

        /// <summary>
        /// Returns null only when neither disposition is RedirectRow. Any other result is a
        /// redirect, which may be uncovered and so hold back the split.
        /// </summary>
        public static DerivedColumnRedirect? Analyze(string expression, string? outputType, string? outputLength, string? errorDisposition, string? truncationDisposition, IReadOnlyDictionary<string, string> inputTypes)
        {
            var hasFailDisposition = IsRedirect(errorDisposition);
            var hasTruncationDisposition = IsRedirect(truncationDisposition);

            if (!hasFailDisposition && !hasTruncationDisposition)
            {
                return null;
            }

            var parsed = Parse(expression);
            if (parsed == null)
            {
                // An expression that cannot be parsed cannot be translated either, so the
                // whole component keeps its existing FailComponent behavior.
                return new DerivedColumnRedirect(expression, false, null, null, null);
            }

            // A missing output type counts as a non-string output. With truncation redirect, that
            // type is then treated as measurable and does not block coverage.
            var isStringOutput = StringTypes.Contains(outputType ?? string.Empty);
            var canRedirect = true;

            // A column that redirects on error is covered when its cast can be rebuilt in SQL
            // or when the expression cannot fail.
            ColumnConversion? cast = null;
            string? castOperand = null;
            if (hasFailDisposition)
            {
                (cast, castOperand) = TryBuildCast(parsed, inputTypes);
                // CannotFail is true for a bare column or literal, so a column that redirects on
                // error but cannot actually fail is still covered without a cast.
                canRedirect = cast != null || CannotFail(parsed, isStringOutput);
            }

            ColumnConversion? truncation = null;
            if (hasTruncationDisposition)
            {
                // The string branch runs CannotFail again, even when a cast was found. A string
                // output whose expression is a numeric cast therefore ends up uncovered.
                if (isStringOutput)
                {
                    // Truncation of a text output is checked as a conversion from Unicode text
                    // to the output's length.
                    truncation = new ColumnConversion
                    {
                        SourceType = WstrType,
                        TargetType = WstrType,
                        TargetLength = outputLength,
                        ErrorRowDisposition = "FailComponent",
                        TruncationRowDisposition = "RedirectRow",
                    };

                    // Covered only when the expression cannot fail and the conversion can be
                    // translated.
                    canRedirect = canRedirect && CannotFail(parsed, isStringOutput)
                        && DataConvertDispositionRules.GetUntranslatedDispositions(truncation).Count == 0;
                }
                else
                {
                    // Truncation on a column without a measured length cannot be checked, so
                    // such a column is not covered.
                    canRedirect = canRedirect && !UnmeasuredLengthTypes.Contains(outputType ?? string.Empty);
                }
            }

            return new DerivedColumnRedirect(expression, canRedirect, cast, castOperand, truncation);
        }

        private static SsisExprExpression? Parse(string expression)
        {
            try
            {
                // Variable references written with @ are converted to the form the expression
                // parser accepts.
                var ssisExpr = SsisVariableReferenceUtils.ConvertAtVariableRefsToSsisExprFormat(expression);
                // Any exception from the conversion or from the parser turns into null, and null
                // makes the column uncovered.
                return new SsisExprParser().ParseExpr(ssisExpr, CancellationToken.None);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the conversion behind a cast of an input column, so SQL can redirect the same
        /// rows SSIS redirected.
        /// </summary>
        private static (ColumnConversion? Cast, string? Operand) TryBuildCast(SsisExprExpression expression, IReadOnlyDictionary<string, string> inputTypes)
        {
            // Only a cast directly over an input column of known type is rebuilt.
            if (Unwrap(expression) is SsisExprCast cast
                && Unwrap(cast.Expr) is SsisExprIdentifierAccess operand
                && inputTypes.TryGetValue(operand.GetSimpleName(), out var sourceType))
            {
                // Length, precision and scale start as null, and only the NUMERIC and DECIMAL
                // sections fill them in. A string target type is then rejected by the numeric-type
                // check below.
                var conversion = new ColumnConversion
                {
                    SourceType = sourceType,
                    TargetType = NormalizeCastType(cast.TypeSection.TypeName.Text),
                    TargetLength = null,
                    TargetPrecision = null,
                    TargetScale = null,
                    ErrorRowDisposition = "RedirectRow",
                    TruncationRowDisposition = "FailComponent",
                };

                SetNumericDimensions(conversion, cast.TypeSection);

                // Only a translatable conversion from a string to a numeric type is kept.
                return DataConvertDispositionRules.GetUntranslatedDispositions(conversion).Count == 0
                       && DataConvertDispositionRules.IsStringType(conversion.SourceType)
                       && DataConvertDispositionRules.IsNumericType(conversion.TargetType)
                    ? (conversion, $"[{operand.GetSimpleName()}]")
                    : (null, null);
            }

            return (null, null);
        }

        private static void SetNumericDimensions(ColumnConversion cast, SsisExprBaseTypeCastTypeSection typeSection)
        {
            // The cast type has already been normalized to lower case, so this check relies on
            // OrdinalIgnoreCase to match the upper-case constant.
            if (string.Equals(cast.TargetType, NumericType, StringComparison.OrdinalIgnoreCase)
                && typeSection is SsisExprTypeCastLengthCodePrecSection numeric)
            {
                // For a numeric cast, the parser's first slot holds the precision and its second
                // slot holds the scale. That is why Length maps to precision and Precision maps to
                // scale. For example, (DT_NUMERIC,10,2) gives precision 10 and scale 2.
                cast.TargetPrecision = LiteralText(numeric.Length);
                cast.TargetScale = LiteralText(numeric.Precision);
            }

            if (string.Equals(cast.TargetType, DecimalType, StringComparison.OrdinalIgnoreCase)
                && typeSection is SsisExprTypeCastLengthSection decimalSection)
            {
                // A decimal cast carries only a scale. For example, (DT_DECIMAL,4) gives scale 4
                // and leaves precision null.
                cast.TargetScale = LiteralText(decimalSection.Length);
            }
        }

        private static string? LiteralText(SsisExprLiteralValue? literal)
        {
            return SsisLiteralParsingUtils.ParseCastDimension(literal?.Text);
        }

        private static string NormalizeCastType(string typeName)
        {
            var normalized = (typeName ?? string.Empty).Trim();
            if (normalized.StartsWith("DT_", StringComparison.OrdinalIgnoreCase))
            {
                // Only one DT_ prefix is removed. For example, DT_WSTR becomes wstr, which matches
                // the SSIS column type names.
                normalized = normalized.Substring(3);
            }

            return normalized.ToLowerInvariant();
        }

        /// <summary>
        /// Returns whether the expression cannot fail the row.
        /// </summary>
        /// <remarks>
        /// Column and variable accesses and literals cannot fail. Concatenation into a text
        /// output and UPPER, LOWER, TRIM, LTRIM, RTRIM and REPLACENULL cannot fail when their
        /// operands cannot. Anything else is assumed to fail.
        /// </remarks>
        private static bool CannotFail(SsisExprExpression expression, bool isStringOutput)
        {
            switch (Unwrap(expression))
            {
                case SsisExprIdentifierAccess _:
                case SsisExprVariableAccess _:
                case SsisExprLiteralExpr _:
                    return true;

                // For a non-text output, a plus is treated as arithmetic, and arithmetic may
                // overflow.
                case SsisExprPlus plus:
                    // A plus is accepted only as concatenation into a text output.
                    return isStringOutput
                           && CannotFail(plus.Left, isStringOutput)
                           && CannotFail(plus.Right, isStringOutput);

                case SsisExprCall call:
                    return NonFailingFunctions.Contains(call.FunctionName.Text)
                           && call.Args.All(argument => CannotFail(argument, isStringOutput));

                default:
                    return false;
            }
        }

        /// <summary>
        /// Strips the parentheses the parser keeps around a subexpression.
        /// </summary>
        private static SsisExprExpression Unwrap(SsisExprExpression expression)
        {
            // Any depth of nested parentheses is removed, so ((x)) is classified the same way as
            // x.
            while (expression is SsisExprNestedExpr nested)
            {
                expression = nested.Expr;
            }

            return expression;
        }

        private static bool IsRedirect(string? disposition)
        {
            return string.Equals(disposition, "RedirectRow", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A derived column expression that redirects its rows.
    /// </summary>
    /// <param name="Expression">
    /// The designer's expression, exactly as stored.
    /// </param>
    /// <param name="IsCovered">
    /// Whether SQL can reproduce the designer's decision about which rows fail.
    /// </param>
    /// <param name="Cast">
    /// The cast the designer applies when both the source type and the target type are known.
    /// </param>
    /// <param name="CastOperand">The SSIS expression of the column being cast.</param>
    /// <param name="Truncation">
    /// The conversion that reports truncation, against the column the expression is stored into.
    /// </param>
    public sealed record DerivedColumnRedirect(string Expression, bool IsCovered, ColumnConversion? Cast, string? CastOperand, ColumnConversion? Truncation);
}
