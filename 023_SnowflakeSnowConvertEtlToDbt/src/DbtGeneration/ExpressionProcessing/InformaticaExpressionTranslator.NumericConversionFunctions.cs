/*
 * Translates Informatica numeric conversion calls into Snowflake SQL, choosing between strict and
 * lenient conversion from a static guess about the argument's type. The type predicates look only
 * at the Informatica node kind and ask the TranslationContext about ports, variables and
 * control-flow mode. The translators first translate the argument through Translate, then apply a
 * rule. Input known to be numeric gets TO_DOUBLE or TO_NUMBER. Anything else gets the TRY_
 * variant: non-string input is cast to VARCHAR first, and the result is wrapped in COALESCE with
 * 0. Decimal scale comes from an explicit second argument or from declared column scales.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using System;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.InfExpr.AST;
using LiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;
using SqlLiteralKind = Miberia.AnsiSql.AST.LiteralKind;

public partial class InformaticaExpressionTranslator
{
    /// <summary>
    /// True only when the node is certainly text: a string literal, a string-typed port or
    /// variable, a concatenation pipe, or a call listed in StringReturningFunctions. Parentheses
    /// are unwrapped recursively, and every other node is false, so "unknown" counts as not string.
    /// </summary>
    private static bool IsStringTypedExpression(InfExprExpression expression, TranslationContext ctx)
    {
        return expression switch
        {
            InfExprLiteralExpr literal => literal.Value.Kind == LiteralKind.String,
            InfExprIdAccess idAccess => ctx.IsStringTypedPort(idAccess.Id.Text),
            InfExprVarRefAccess varRef => ctx.IsStringTypedVariable(varRef.VarRef.Text),
            InfExprConcatPipe => true,
            InfExprCall call => StringReturningFunctions.Contains(call.FunctionName.Text),
            InfExprNestedExpr nested => IsStringTypedExpression(nested.Expr, ctx),
            _ => false,
        };
    }

    /// <summary>
    /// In control-flow context every identifier and every unlisted node kind counts as numeric.
    /// Outside it, an identifier must be a known port that is not string-typed. Calls count unless
    /// they return strings or dates or are iif/decode, so IIF(x, 1, 2) yields false and callers
    /// take the TRY_ path.
    /// </summary>
    private static bool IsKnownNumericExpression(InfExprExpression expression, TranslationContext ctx)
    {
        return expression switch
        {
            InfExprLiteralExpr literal => literal.Value.Kind != LiteralKind.String,
            InfExprIdAccess idAccess => ctx.IsControlFlowContext
                || (ctx.IsKnownPort(idAccess.Id.Text) && !ctx.IsStringTypedPort(idAccess.Id.Text)),
            InfExprConcatPipe => false,
            InfExprBinaryOperation => true,
            InfExprNegative => true,
            InfExprPositive => true,
            InfExprCall call => !StringReturningFunctions.Contains(call.FunctionName.Text)
                && !IsConditionalFunction(call.FunctionName.Text)
                && !DateReturningFunctions.Contains(call.FunctionName.Text),
            InfExprNestedExpr nested => IsKnownNumericExpression(nested.Expr, ctx),
            _ => ctx.IsControlFlowContext,
        };
    }

    /// <summary>
    /// Stricter than IsKnownNumericExpression: it ignores control-flow context and treats every
    /// call and unlisted node as not known, returning false.
    /// </summary>
    private static bool IsKnownNonStringOperand(InfExprExpression expression, TranslationContext ctx)
    {
        return expression switch
        {
            InfExprLiteralExpr literal => literal.Value.Kind != LiteralKind.String,
            InfExprIdAccess idAccess => ctx.IsKnownPort(idAccess.Id.Text) && !ctx.IsStringTypedPort(idAccess.Id.Text),
            InfExprConcatPipe => false,
            InfExprBinaryOperation => true,
            InfExprNegative => true,
            InfExprPositive => true,
            InfExprNestedExpr nested => IsKnownNonStringOperand(nested.Expr, ctx),
            _ => false,
        };
    }

    /// <summary>
    /// Logical and comparison nodes qualify. An identifier qualifies only when it is a bare
    /// true/false word that is not a port. Any call that is not string-returning qualifies, even if
    /// its real type is unknown.
    /// </summary>
    private static bool MayBeBooleanOperand(InfExprExpression expression, TranslationContext ctx) =>
        expression switch
        {
            InfExprAnd or InfExprOr or InfExprNot => true,
            InfExprGreaterThan or InfExprLessThan or InfExprGreaterEqualThan or InfExprLessEqualThan => true,
            InfExprEqualsThan or InfExprNotEqualToThan or InfExprCaretNotEqualToThan or InfExprDifferent => true,
            InfExprIdAccess idAccess => TryGetBooleanFlagValue(idAccess.Id.Text, ctx, out _),
            InfExprCall call => !StringReturningFunctions.Contains(call.FunctionName.Text),
            InfExprNestedExpr nested => MayBeBooleanOperand(nested.Expr, ctx),
            _ => false,
        };

    /// <summary>
    /// Case-insensitive, so "IIF" and "Decode" both match.
    /// </summary>
    private static bool IsConditionalFunction(string functionName) =>
        string.Equals(functionName, "iif", StringComparison.OrdinalIgnoreCase)
        || string.Equals(functionName, "decode", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Emits an explicit cast to VARCHAR, so the TRY_ conversion functions receive string input.
    /// </summary>
    private static SqlExpr CastToVarchar(SqlExpr expr) =>
        SqlEmit.Instance.ExplicitCast(expr, SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword(SqlTypeAlias.Varchar)));

    /// <summary>
    /// Emits COALESCE(expr, 0), so a NULL from a failed TRY_ conversion becomes 0.
    /// </summary>
    private static SqlExpr WrapWithCoalesceZero(SqlExpr expr) =>
        SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr("COALESCE"),
            SqlEmit.Instance.ArgumentList(
                SqlEmit.Instance.Argument(expr),
                SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("0", SqlLiteralKind.Number)))));

    /// <summary>
    /// Port lookup runs first, so a port literally named "true" still compiles as a column
    /// reference.
    /// </summary>
    private static bool TryGetBooleanFlagValue(string idText, TranslationContext ctx, out bool flagValue)
    {
        // A known port is not a boolean flag and must be compiled as a regular reference.
        if (ctx.IsKnownPort(idText))
        {
            flagValue = false;
            return false;
        }

        // Matched case-insensitively; TRUE and True both give flagValue true.
        if (string.Equals(idText, "true", StringComparison.OrdinalIgnoreCase))
        {
            flagValue = true;
            return true;
        }

        if (string.Equals(idText, "false", StringComparison.OrdinalIgnoreCase))
        {
            flagValue = false;
            return true;
        }

        // Any other identifier is not a flag, and flagValue is left false.
        flagValue = false;
        return false;
    }

    /// Extracts an integer literal value from <paramref name="flag"/> (including a leading negation),
    /// or returns false when the node is not a plain integer literal.
    private static bool TryGetIntegerLiteralFlag(InfExprExpression flag, out long value)
    {
        // Only one leading negation is peeled. In -(-5) or -(3) the inner node is not a plain
        // literal, so the method returns false.
        var negative = false;
        if (flag is InfExprNegative negative_node)
        {
            negative = true;
            flag = negative_node.Expr;
        }

        // Text that is not a whole number in invariant culture, such as "1.5" or a value beyond
        // long range, fails here and yields value 0 and false.
        if (flag is InfExprLiteralExpr literal_node &&
            literal_node.Value is { Kind: LiteralKind.Number } &&
            long.TryParse(literal_node.Value.Text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
        {
            if (negative)
            {
                value = -value;
            }
            return true;
        }

        value = 0;
        return false;
    }

    /// <summary>
    /// Without truncation this emits CAST(TRY_TO_NUMBER(v) AS type). With truncation it emits
    /// CAST(TRUNC(TRY_TO_NUMBER(v, precision, 10)) AS type). Parsing with scale 10 keeps the
    /// fraction so TRUNC can drop it, for example '12.9' becomes 12.
    /// </summary>
    private static SqlExpr EmitTryToNumberCast(SqlExpr valueExpr, SqlSimpleDataType dataType, bool useTrunc)
    {
        var tryToNumber = SqlEmit.Instance.SingleNameExpr("TRY_TO_NUMBER");

        if (!useTrunc)
        {
            return SqlEmit.Instance.ExplicitCast(
                SqlEmit.Instance.FunctionExpr(tryToNumber, SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(valueExpr))),
                dataType);
        }

        var precision = SqlEmit.Instance.LiteralExpr(StringConversionPrecision);
        var scale = SqlEmit.Instance.LiteralExpr(10);
        var tryToNumberFull = SqlEmit.Instance.FunctionExpr(
            tryToNumber,
            SqlEmit.Instance.ArgumentList(
                SqlEmit.Instance.Argument(valueExpr),
                SqlEmit.Instance.Argument(precision),
                SqlEmit.Instance.Argument(scale)));
        var truncFunc = SqlEmit.Instance.SingleNameExpr("TRUNC");
        var truncCall = SqlEmit.Instance.FunctionExpr(truncFunc, SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(tryToNumberFull)));

        return SqlEmit.Instance.ExplicitCast(truncCall, dataType);
    }

    /// <summary>
    /// BIGINT and INTEGER share one path accepting one or two arguments, differing only in the
    /// target type alias.
    /// </summary>
    private SqlExpr TranslateToBigintFunction(InfExprCall call, TranslationContext ctx)
        => this.TranslateToIntegerTypeFunction(call, ctx, minArgs: 1, maxArgs: 2, SqlTypeAlias.Bigint);

    private SqlExpr TranslateToIntegerFunction(InfExprCall call, TranslationContext ctx)
        => this.TranslateToIntegerTypeFunction(call, ctx, minArgs: 1, maxArgs: 2, SqlTypeAlias.Integer);

    private SqlExpr? TranslateToFloatFunction(InfExprCall call, TranslationContext ctx)
    {
        // Any argument count other than one gives null instead of SQL.
        if (call.Args.Count != 1)
        {
            return null;
        }

        // The argument is translated once and the result is reused by both branches.
        var valueExpr = this.Translate(call.Args[0], ctx);
        if (IsKnownNumericExpression(call.Args[0], ctx))
        {
            var toDouble = SqlEmit.Instance.SingleNameExpr("TO_DOUBLE");
            return SqlEmit.Instance.FunctionExpr(toDouble, SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(valueExpr)));
        }

        var tryToDouble = SqlEmit.Instance.SingleNameExpr("TRY_TO_DOUBLE");
        // The argument is cast to VARCHAR unless it is already known to be text, e.g. a value
        // whose type is not known.
        var arg = IsStringTypedExpression(call.Args[0], ctx) ? valueExpr : CastToVarchar(valueExpr);
        var function = SqlEmit.Instance.FunctionExpr(tryToDouble, SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(arg)));
        // Unparseable input yields 0 rather than NULL.
        return WrapWithCoalesceZero(function);
    }

    /// <summary>
    /// DECIMAL supports 1..2 Informatica arguments: (value, scale) or (value).
    /// </summary>
    private SqlExpr? TranslateToDecimalFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count < 1 || call.Args.Count > 2)
        {
            return null;
        }

        var valueExpr = this.Translate(call.Args[0], ctx);
        // Strict TO_NUMBER is used only for known numeric input; every other input takes
        // TRY_TO_NUMBER, and its result is later wrapped in COALESCE with 0.
        var isNumericInputForTryFunc = IsKnownNumericExpression(call.Args[0], ctx);
        var functionName = isNumericInputForTryFunc ? "TO_NUMBER" : "TRY_TO_NUMBER";
        var toNumber = SqlEmit.Instance.SingleNameExpr(functionName);

        // A VARCHAR cast is needed only when the input is neither known numeric nor known string,
        // for instance a date-returning call.
        var needsStringCast = !isNumericInputForTryFunc && !IsStringTypedExpression(call.Args[0], ctx);

        SqlExpr scaleExpr;
        if (call.Args.Count == 1)
        {
            // With one argument, the scale is inferred from port declarations.
            var implicitScale = ResolveImplicitDecimalScale(call.Args[0], ctx);
            if (!implicitScale.HasValue)
            {
                // No usable scale was found, so a single-argument conversion is emitted with the
                // function's default scale.
                var rawExpr = needsStringCast ? CastToVarchar(valueExpr) : valueExpr;
                var rawFunction = SqlEmit.Instance.FunctionExpr(toNumber, SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(rawExpr)));
                return isNumericInputForTryFunc ? rawFunction : WrapWithCoalesceZero(rawFunction);
            }

            // A resolved scale of 2 becomes the number literal "2", giving TO_NUMBER(v, precision,
            // 2).
            scaleExpr = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(implicitScale.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), SqlLiteralKind.Number));
        }
        else
        {
            // An explicit scale is translated as any expression; it is not checked to be a
            // literal.
            scaleExpr = this.Translate(call.Args[1], ctx);
        }

        // Both scale branches share the same precision from StringConversionPrecision.
        var precisionExpr = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(StringConversionPrecision.ToString(), SqlLiteralKind.Number));
        var functionExpr = needsStringCast ? CastToVarchar(valueExpr) : valueExpr;
        var targetedFunction = SqlEmit.Instance.FunctionExpr(
            toNumber,
            SqlEmit.Instance.ArgumentList(
                SqlEmit.Instance.Argument(functionExpr),
                SqlEmit.Instance.Argument(precisionExpr),
                SqlEmit.Instance.Argument(scaleExpr)));

        return isNumericInputForTryFunc ? targetedFunction : WrapWithCoalesceZero(targetedFunction);
    }

    /// <summary>
    /// The implicit decimal scale defaults to the declared scale of the referenced port,
    /// or else to the scale of the port that the expression is being assigned to.
    /// </summary>
    private static int? ResolveImplicitDecimalScale(InfExprExpression valueArgument, TranslationContext ctx)
    {
        // Only a possibly parenthesized identifier consults its own column. If that column has no
        // positive decimal scale, the receiving column decides.
        if (UnwrapNested(valueArgument) is InfExprIdAccess idAccess)
        {
            var declaredScale = DeclaredDecimalScale(ctx.FindCurrentColumn(idAccess.Id.Text));
            if (declaredScale.HasValue)
            {
                return declaredScale;
            }
        }

        // A null ReceivingColumn is accepted, because DeclaredDecimalScale returns null for it.
        return DeclaredDecimalScale(ctx.ReceivingColumn);
    }

    private static InfExprExpression UnwrapNested(InfExprExpression expression)
    {
        // Strips parentheses of any depth, so ((x)) becomes x.
        while (expression is InfExprNestedExpr nested)
        {
            expression = nested.Expr;
        }

        return expression;
    }

    /// Used to get the declared scale for an Informatica port, if there is any.
    private static int? DeclaredDecimalScale(Column column)
    {
        // A missing column, or one whose trimmed data type is not in DecimalDataTypes, has no
        // scale.
        if (column is null || !DecimalDataTypes.Contains(column.DataType.Trim()))
        {
            return null;
        }

        // DeclaredScale is preferred over Scale. A null, zero or negative result returns null, so
        // scale 0 takes the caller's no-scale path.
        var declaredScale = column.DeclaredScale ?? column.Scale;
        return declaredScale > 0 ? declaredScale : null;
    }
}
