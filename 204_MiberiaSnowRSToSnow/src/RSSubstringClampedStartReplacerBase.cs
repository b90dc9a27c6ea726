using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow {
    /// <summary>
    /// Provides the common clamping and conversion logic for Redshift
    /// <c>SUBSTRING</c> (and <c>SUBSTR</c>) functions whose runtime
    /// semantics are narrower than Snowflake's
    /// <c>SUBSTR</c>/<c>SUBSTRING</c> when the start argument is less than one.
    /// </summary>
    /// <typeparam name="TOverload">
    /// A struct identifying a particular <c>SUBSTRING</c> overload.
    /// </typeparam>
    public abstract class RSSubstringClampedStartReplacerBase<TOverload>
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
        where TOverload : struct
    {
        /// <summary>
        /// The first valid SQL character position.
        /// </summary>
        private const int FirstPosition = 1;

        /// <summary>
        /// The empty string length used when the clamped position lands past
        /// the end of the input.
        /// </summary>
        private const int EmptyLength = 0;

        /// <summary>
        /// The host-parameter marker that stands for a cursor-bound variable.
        /// </summary>
        private const string CursorBindingMarker = "?";

        /// <summary>
        /// Holds the operands of a <c>SUBSTRING</c> call.
        /// </summary>
        protected readonly record struct SubstringCall(
            SqlArgumentBase Value,
            SqlExpr Start,
            SqlExpr? Length
        )
        {
            /// <summary>
            /// Gets the string value argument.
            /// </summary>
            public SqlArgumentBase Value { get; init; } = Value;

            /// <summary>
            /// Gets the SQL start-position expression.
            /// </summary>
            public SqlExpr Start { get; init; } = Start;

            /// <summary>
            /// Gets the optional SQL length expression.
            /// </summary>
            public SqlExpr? Length { get; init; } = Length;
        }

        /// <summary>
        /// Recognizes the concrete <c>SUBSTRING</c> overload described by
        /// the operands.
        /// </summary>
        /// <param name="operands">
        /// The arguments as written in the source SQL.
        /// </param>
        /// <param name="overload">
        /// The recognized overload, when this method returns <see langword="true" />.
        /// </param>
        /// <returns>
        /// <see langword="true" /> when the node uses a concrete, supported
        /// overload.
        /// </returns>
        protected abstract bool TryGetOverload(
            SubstringCall operands, out TOverload overload);

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Converts a concrete Redshift overload into canonical Snowflake
        /// argument form.
        /// </summary>
        /// <param name="overload">The recognized Redshift overload.</param>
        /// <param name="ctx">
        /// The RS->Snow context, exposing the original node for position metadata.
        /// </param>
        /// <returns>
        /// The replacement Snowflake argument list for this overload.
        /// </returns>
        protected abstract List<SqlArgumentBase> BuildArguments(
            TOverload overload,
            RSToSnowContext ctx);

        #region Shared expression helpers

        /// <summary>
        /// Builds the SQL expression <c>GREATEST(start, 1)</c>, which clamps
        /// below-one start positions to Redshift's first character.
        /// </summary>
        /// <param name="start">The original zero-or-negative start position.</param>
        protected static SqlExpr BuildClampedStart(SqlExpr start) =>
            BuildGreatest(start, Sql.SignedNumericLiteral(FirstPosition));

        /// <summary>
        /// Builds <c>GREATEST(length - (GREATEST(start, 1) - start), 0)</c>,
        /// the Redshift-side substring length after accounting for characters
        /// lost before Redshift's first position.
        /// </summary>
        /// <param name="start">The original start expression.</param>
        /// <param name="length">The original length expression.</param>
        protected static SqlExpr BuildRemainingLength(SqlExpr start, SqlExpr length) =>
            BuildGreatest(
                Sql.Minus(
                    ParenthesizeCompoundOperand(length),
                    Sql.ParenthesizedExpr(new List<SqlExpr>
                    {
                        Sql.Minus(BuildClampedStart(start), ParenthesizeCompoundOperand(start))
                    })),
                Sql.SignedNumericLiteral(EmptyLength));

        /// <summary>
        /// Registers the host-parameter name that represents <paramref name="start"/>
        /// after duplicating it for every length use introduced by
        /// <see cref="BuildRemainingLength"/>. Inside procedural cursors, this keeps
        /// the existing start binding aligned with the new occurrences of that expression.
        /// </summary>
        /// <param name="repeatedStartCount">
        /// The number of length expressions that mention the original start.
        /// </param>
        protected static void RegisterRepeatedCursorBindings(
            SqlExpr start,
            SqlExpr length,
            int repeatedStartCount,
            RSToSnowContext ctx)
        {
            // Cursor bindings only exist inside procedural cursors, so outside one there is
            // nothing to keep aligned.
            if (!ctx.IsInsideCursor)
            {
                return;
            }

            // This list is changed in place, so the new names become part of the context's cursor
            // bindings.
            List<string> bindings = ctx.CursorBoundVariableNames;
            // The bindings for the start and length are taken to be the last entries in the list,
            // with the start's names just before the length's, so both counts are needed to find
            // them.
            int countAfterReplacement = CountCursorBindings(length);
            int consumedByStart = CountCursorBindings(start);
            // A start with no placeholders needs no extra bindings. A list shorter than start plus
            // length cannot hold the expected tail, so it is left unchanged instead of reading a
            // wrong range.
            if (consumedByStart == 0 || bindings.Count < countAfterReplacement + consumedByStart)
            {
                return;
            }

            // For example, with 5 bindings, a length using 1 and a start using 2, this takes
            // entries 2 and 3, the start's names.
            List<string> startBindings = bindings.GetRange(
                bindings.Count - (countAfterReplacement + consumedByStart),
                consumedByStart);
            // Each extra copy of the start adds its placeholders again, in the same order as the
            // first copy.
            for (int count = 0; count < repeatedStartCount; count++)
            {
                bindings.AddRange(startBindings);
            }
        }

        /// <summary>
        /// Builds the SQL call <c>GREATEST(left, right)</c>.
        /// </summary>
        private static SqlExpr BuildGreatest(SqlExpr left, SqlExpr right) =>
            Sql.FunctionExpr(
                Sql.SingleNameExpr("GREATEST"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(left),
                    Sql.Argument(right)
                }));

        /// <summary>
        /// Wraps <paramref name="operand"/> in parentheses unless it is an
        /// unsigned numeric literal, a literal, a name, a host parameter,
        /// a function call or already parenthesized.
        /// </summary>
        private static SqlExpr ParenthesizeCompoundOperand(SqlExpr operand)
        {
            // A signed literal such as -2 counts as compound, so subtracting it gives "x - (-2)"
            // and not "x - -2".
            bool isAtomic = operand switch
            {
                SqlSignedNumericLiteral literal => !literal.Sign.HasValue,
                SqlLiteralExpr or SqlExprName or SqlHostParameterName
                    or SqlFunctionExpr or SqlParenthesizedExpr => true,
                _ => false,
            };

            if (isAtomic)
            {
                return operand;
            }

            return Sql.ParenthesizedExpr(new List<SqlExpr> { operand });
        }

        #endregion

        #region Rule selection

        /// <inheritdoc />
        protected override object[] GetSelectionKeys() => new object[]
        { "SUBSTRING", "SUBSTR" };
        #endregion

        #region IBaseAstDelegate Protocol

        /// <inheritdoc />
        protected override bool IsApplicable(
            SqlFunctionExpr node, RSToSnowContext context)
        {
            // Both checks run again in NewNode, which relies on their succeeding here.
            if (!TryGetOperands(node, out SubstringCall operands) ||
                !TryGetOverload(operands, out TOverload overload))
            {
                return false;
            }

            // Exclude positive literal starts explicitly. Nonliteral starts are
            // still rewritten because their runtime value is unknown here.
            if (IsPositiveIntegerLiteral(operands.Start))
            {
                // A start of 1 or more already behaves the same in both dialects, so only these
                // calls are left as they are.
                return false;
            }

            // Block values whose cast or declaration explicitly names VARBYTE.
            return IsNonVarbyteValue(operands.Value, context);
        }

        /// <inheritdoc />
        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The transformation mark goes on the original node, not on the copy being built.
            ctx.OriginalNode.MarkTransformation(ctx);

            // IsApplicable has already proved both lookups succeed, so their results are ignored.
            _ = TryGetOperands(node, out SubstringCall operands);
            _ = TryGetOverload(operands, out TOverload overload);
            // Only the argument list is replaced, so the function name is kept as written.
            return node.Copy(null, Sql.ArgumentList(BuildArguments(overload, ctx)), ctx);
        }

        #endregion

        #region Argument-list classification

        /// <summary>
        /// Returns <see langword="true" /> if <paramref name="expression"/> is
        /// an integer literal that is greater than or equal to
        /// <see cref="FirstPosition"/>.
        ///
        /// Intentionally narrow: a column-named expression evaluating to a
        /// positive integer at runtime does not qualify, because the safety
        /// argument here is a <b>literal sign</b> argument, not a runtime
        /// one.
        /// </summary>
        private static bool IsPositiveIntegerLiteral(SqlExpr expression)
        {
            // A leading minus sign rules out the literal. NumberStyles.None also rejects decimals
            // and exponents, and values too large for int fail to parse, so those starts are still
            // rewritten.
            return expression is SqlSignedNumericLiteral literal &&
                   !(literal.Sign.HasValue && literal.Sign.Value is SqlMinusOperator) &&
                   int.TryParse(
                       literal.Literal.Text,
                       NumberStyles.None,
                       CultureInfo.InvariantCulture,
                       out int value) &&
                   value >= FirstPosition;
        }

        /// <summary>
        /// Returns <see langword="false" /> when the value argument is
        /// missing or is typed as VARBYTE, a case that is left to
        /// <see cref="RSSubstringFunctionReplacer" />.
        /// </summary>
        private static bool IsNonVarbyteValue(
            SqlArgumentBase value, RSToSnowContext context) =>
            RSSubstringUtils.GetValueExpression(value) is { } expression &&
            !RSSubstringUtils.IsVarbyteCast(expression) &&
            !RSSubstringUtils.IsVarbyteTyped(expression, context);

        /// <summary>
        /// Counts cursor host-parameter placeholders in a translated expression.
        /// </summary>
        private static int CountCursorBindings(SqlExpr expression)
        {
            return expression.Descendants()
                .Prepend(expression)
                .OfType<SqlSingleNameExpr>()
                .Count(name => name.GetName(NameFormat.SimpleQualified) == CursorBindingMarker);
        }

        /// <summary>
        /// Extracts the value, start, and optional length operands from the
        /// two forms accepted for substring slicing.
        /// </summary>
        /// <param name="node">The <c>SUBSTRING</c> or <c>SUBSTR</c> call.</param>
        /// <param name="operands">The classified operands on success.</param>
        /// <returns><see langword="true" /> when a supported form is present.</returns>
        private static bool TryGetOperands(
            SqlFunctionExpr node,
            out SubstringCall operands)
        {
            // Callers must not use operands when this returns false.
            operands = default;
            var arguments = node.ArgumentList.Arguments;

            // The same slicing request may be written as either:
            // SUBSTRING(value FROM start [FOR length]) or SUBSTRING(value, start [, length]).
            if (arguments.Count == 1 &&
                arguments[0] is SqlCompositeArgument composite)
            {
                // The FROM/FOR form arrives as one composite argument and is handled separately.
                return TryGetPostArgumentOperands(composite, out operands);
            }

            // Named or composite arguments in the comma form are not supported, and the call is
            // left alone.
            if (arguments.Count is < 2 or > 3 ||
                arguments[0] is not SqlArgument value ||
                arguments[1] is not SqlArgument start ||
                arguments.Count == 3 && arguments[2] is not SqlArgument)
            {
                return false;
            }

            // The optional third argument becomes the length; when there are only two arguments it
            // is null.
            SqlExpr? length = (arguments.ElementAtOrDefault(2) as SqlArgument)?.Expr;
            operands = new SubstringCall(value, start.Expr, length);
            return true;
        }

        /// <summary>
        /// Extracts the operands of the SQL-standard <c>SUBSTRING(value FROM start [FOR length])</c> form.
        /// </summary>
        /// <param name="composite">The function's composite argument.</param>
        /// <param name="operands">The classified operands on success.</param>
        /// <returns><see langword="true" /> when a recognized <c>FROM</c> and optional <c>FOR</c> are present.</returns>
        private static bool TryGetPostArgumentOperands(
            SqlCompositeArgument composite,
            out SubstringCall operands)
        {
            operands = default;
            // Anything before the value, or a missing value, is an unknown form.
            if (composite.PreArguments.Count != 0 ||
                !composite.Argument.HasValue)
            {
                return false;
            }

            SqlExpr? start = null;
            SqlExpr? length = null;
            foreach (ISqlPostArgument postArgument in composite.PostArguments)
            {
                switch (postArgument)
                {
                    // A second FROM, a second FOR or any other post-argument rejects the whole
                    // call, so nothing is partly converted.
                    case SqlFromExprPostArgument from when start is null:
                        start = from.Expr;
                        break;
                    case SqlForExprPostArgument @for when length is null:
                        length = @for.Expr;
                        break;
                    default:
                        return false;
                }
            }

            // FOR without FROM has no start position to clamp.
            if (start is null)
            {
                return false;
            }

            operands = new SubstringCall(composite.Argument.Value, start, length);
            return true;
        }

        #endregion
    }
}
