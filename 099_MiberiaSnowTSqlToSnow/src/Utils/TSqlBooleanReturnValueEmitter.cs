using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;
using System.Collections.Generic;
using System.Globalization;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Rewrites a BOOLEAN user-function RETURN value to Snowflake UDF syntax.
/// </summary>
public static class TSqlBooleanReturnValueEmitter
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly TSqlMappings Mappings = new();

    /// <summary>
    /// Converted RETURN value: a numeric literal becomes FALSE when zero and TRUE otherwise, any other value is
    /// wrapped in TO_BOOLEAN, and a possible difference is reported when the source value is not numeric or boolean.
    /// </summary>
    public static SqlExpr BooleanReturnValue(SqlReturnStatement return_, TSqlFunctionToSqlContext ctx)
    {
        // A RETURN whose transformed value is no longer an expression yields null rather than a
        // coerced value.
        if (ReturnValue(return_, ctx) is SqlExpr converted)
        {
            var coerced = Coerce(converted);
            // The difference is judged on the source value, not the converted one, so the warning
            // reflects the source type.
            if (ShouldReportDifference(return_, ctx))
            {
                ctx.EwiProcessor.AddEwiDecoration(coerced, return_, ctx, IssueName.BooleanReturnMayDifferForEmptyString);
            }

            return coerced;
        }

        return null;
    }

    /// <summary>
    /// Converted RETURN value before return rendering applies the BOOLEAN shape adapter.
    /// </summary>
    public static IAst ReturnValue(SqlReturnStatement return_, TSqlFunctionToSqlContext ctx)
    {
        IAst converted = return_.ReturnValue.Value;
        // The flag is saved and restored in finally because the transform may recurse into nested
        // returns; leaving it set would misclassify later returns after an exception.
        var previous = ctx.IsInsideMainReturn;
        ctx.IsInsideMainReturn = ReferenceEquals(return_, ctx.FunctionPattern?.MainReturnStatement);
        try
        {
            TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref converted, ctx);
        }
        finally
        {
            ctx.IsInsideMainReturn = previous;
        }

        return converted;
    }

    internal static SqlExpr Coerce(SqlExpr expr)
    {
        // Only numeric, hex, hex-int and money literals that also parse as an invariant-culture
        // decimal are folded; a hex literal whose text fails to parse falls through to TO_BOOLEAN.
        if (expr is SqlLiteralExpr
            {
                Literal:
                {
                    // The parser gives numbers (money included) Integer or Decimal; a hex text would not parse below.
                    Kind: LiteralKind.Integer
                    or LiteralKind.Decimal
                }
            } numeric
            && decimal.TryParse(
                numeric.Literal.Text,
                NumberStyles.Number,
                CultureInfo.InvariantCulture,
                out var number))
        {
            // The folded value is emitted as the boolean keyword TRUE or FALSE, e.g. 0.00
            // becomes FALSE and 5 becomes TRUE.
            return Sql.SingleNameExpr(BooleanText(number));
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_BOOLEAN"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(expr) }));
    }

    private static bool ShouldReportDifference(SqlReturnStatement return_, TSqlFunctionToSqlContext ctx)
    {
        // A non-expression return value is always reported, since its type cannot be checked.
        if (return_.ReturnValue.Value is not SqlExpr expr)
        {
            return true;
        }

        var returnType = TSqlTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key), null);
        // An unresolved type counts as possibly different, so the warning errs toward being
        // reported.
        return returnType is null
            || (!Mappings.NumericTypes.Contains(returnType.Value)
                && !Mappings.BooleanTypes.Contains(returnType.Value));
    }

    private static string BooleanText(decimal number)
    {
        return number == 0 ? FalseText : TrueText;
    }

    /// <summary>SQL text emitted for a zero BOOLEAN return value.</summary>
    public const string FalseText = "FALSE";

    /// <summary>SQL text emitted for a nonzero BOOLEAN return value.</summary>
    public const string TrueText = "TRUE";

    /// <summary>Whether this user-function context returns SQL BOOLEAN.</summary>
    public static bool ReturnsBoolean(TSqlFunctionToSqlContext ctx)
    {
        var returns = ctx.FunctionPattern?.ReturnType;
        return returns is not null && returns.Value == SqlType.Boolean;
    }
}
