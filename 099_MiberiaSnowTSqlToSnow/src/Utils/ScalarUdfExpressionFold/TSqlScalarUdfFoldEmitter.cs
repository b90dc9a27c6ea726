/*
 * Folds a scalar function body into a single SQL expression. The body is first read as an ordered
 * list of steps. Each write step pushes a new binding onto an immutable scope chain. Each guard
 * step adds a CASE branch, evaluated against the bindings made before it. The first return step
 * produces the final value. Variable reads are expanded later: `Transform` installs the current
 * scope on the context, and the scope's `Resolve` calls back into `EmitStoredValue`,
 * `EmitCondition` and the argument emitters. Every result is null when the body holds a step this
 * code cannot fold.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

public static class TSqlScalarUdfFoldEmitter
{
    /// <summary>
    /// Lambda parameter used by TRANSFORM in `EmitCondition`. The same name appears on both sides
    /// of the arrow, so changing it here renames both consistently.
    /// </summary>
    private const string SplitValueParameter = "x";

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Returns null whenever the steps cannot be read, a step kind is not handled, or the body ends
    /// without a return. Callers therefore get either a complete expression or nothing.
    /// </summary>
    public static SqlExpr? Emit(TSqlRoutineBody body, TSqlFunctionToSqlContext ctx)
    {
        if (TSqlScalarUdfFoldShape.ReadSteps(body, true, ctx.SplitFillScope?.VariableNames) is not { } steps)
            return null;

        // Coerced-parameter bindings go at the bottom of the chain. A later write to the same name
        // is found first, because lookup walks from the newest scope backwards.
        TSqlScalarUdfFoldScope? scope = null;
        foreach (var parameter in ctx.FunctionPattern.FoldCoercedParameterTypes)
            scope = TSqlScalarUdfFoldScope.ForCoercedParameter(
                parameter.Key,
                parameter.Value,
                scope,
                ctx);
        // Kept in step order, so the earliest guard becomes the first WHEN and wins, as an early
        // return would.
        var guards = new List<SqlCaseOption>();

        foreach (var step in steps)
        {
            switch (step.Kind)
            {
                case TSqlScalarUdfFoldStepKind.Write:
                    scope = new TSqlScalarUdfFoldScope(
                        step.Variable!,
                        step.Value!,
                        scope,
                        ctx);
                    break;

                // The keep-argument flag is set only when there is no else value, no earlier
                // binding exists for the variable, and the step has a target. The unassigned
                // branch then reads the incoming argument instead of NULL.
                case TSqlScalarUdfFoldStepKind.GuardedWrite
                    when step is
                    {
                        Condition: { } condition,
                        Value: { } value
                    }:
                    scope = new TSqlScalarUdfFoldScope(
                        step.Variable!,
                        condition,
                        value,
                        step.ElseValue,
                        step.ElseValue is null &&
                        (scope?.Binds(step.Variable!) != true && step.Target is not null),
                        scope,
                        ctx);
                    break;

                // The guard is translated with the scope as it stands now. Writes that come later
                // in the body do not affect it.
                case TSqlScalarUdfFoldStepKind.Guard
                    when step.Condition is { } guardCondition:
                    guards.Add(Sql.CaseWhen(
                        Transform(guardCondition, scope, ctx),
                        EmitStoredValue(step.Value, scope, ctx)));
                    break;

                case TSqlScalarUdfFoldStepKind.Return:
                    var result = EmitStoredValue(step.Value, scope, ctx);
                    // Example: Write @r=@a*2, Guard (@a IS NULL → 0), Return @r gives CASE WHEN
                    // <@a IS NULL> THEN 0 ELSE <@a*2> END. With no guards, the plain value is
                    // returned.
                    if (guards.Count is 0)
                        return result;
                    guards.Add(Sql.CaseElse(result));
                    return Sql.CaseExpr(
                        expr: null,
                        Sequence.Create<SqlCaseOption>(guards));

                // Also reached by a Guard or GuardedWrite that lacks the condition or value its
                // pattern requires.
                default:
                    return null;
            }
        }

        // Steps ran out without a Return.
        return null;
    }

    /// <summary>
    /// Missing values and NULL expressions become a NULL literal without being translated.
    /// Otherwise the value is translated under the given scope, then truncated or cast to its
    /// stored type, or left as is when neither applies.
    /// </summary>
    public static SqlExpr EmitStoredValue(
        SqlExpr? value,
        TSqlScalarUdfFoldScope? scope,
        TSqlFunctionToSqlContext ctx)
    {
        if (value is null || value.IsNullExpression())
            return NullLiteral();

        var converted = Transform(value, scope, ctx);
        var storedType = value.GetFoldStoredType(ctx.ItemInstance);
        // Truncation wins when there is no stored type. With a stored type, it wins only if the
        // function pattern asks for it. In that case LEFT replaces the cast, so no cast is added.
        if (value.GetFoldTruncatedLength(ctx.ItemInstance) is { } length &&
            (storedType is null || ctx.FunctionPattern.FoldTruncatesCalleeBoundStores))
            return TruncateTo(converted, length);
        if (storedType is null)
            return converted;

        return TSqlIfConversionEmitter.CastTo(converted, storedType, ctx);
    }

    public static SqlExpr EmitCoercedParameter(
        TSqlAtNameExpr read,
        SqlDataType parameterType,
        TSqlFunctionToSqlContext ctx)
        => TSqlIfConversionEmitter.CastTo(
            Transform(read, null, ctx),
            parameterType,
            ctx);

    public static SqlExpr EmitArgument(TSqlAtNameExpr read, TSqlFunctionToSqlContext ctx)
        => Transform(read, null, ctx);

    /// <summary>
    /// A condition recognised as a string-split membership test becomes
    /// ARRAYS_OVERLAP(TRANSFORM(SPLIT(list, sep), x -&gt; RTRIM(x)), ARRAY_CONSTRUCT(values)). Any
    /// other condition is simply translated.
    /// </summary>
    public static SqlExpr EmitCondition(
        SqlExpr condition,
        TSqlScalarUdfFoldScope? scope,
        TSqlFunctionToSqlContext ctx)
    {
        if (TSqlStringSplitMatch.Read(condition) is not { } match)
            return Transform(condition, scope, ctx);

        var split = TSqlIfConversionEmitter.Call(
            "SPLIT",
            Transform(match.List, scope, ctx),
            Transform(match.Separator, scope, ctx));
        var trimmed = TSqlIfConversionEmitter.Call("TRANSFORM", split,
            Sf.LambdaArrowExpression(
                Sql.SingleNameExpr(SplitValueParameter),
                TSqlIfConversionEmitter.Call("RTRIM",
                    Sql.SingleNameExpr(SplitValueParameter))));
        var values = TSqlIfConversionEmitter.Call(
            "ARRAY_CONSTRUCT",
            [.. match.Values.Select(value => EmitSplitMatchValue(value, scope, ctx))]);
        return TSqlIfConversionEmitter.Call("ARRAYS_OVERLAP", trimmed, values);
    }

    private static SqlExpr EmitSplitMatchValue(
        SqlLiteralExpr value,
        TSqlScalarUdfFoldScope? scope,
        TSqlFunctionToSqlContext ctx)
    {
        var converted = Transform(value, scope, ctx);
        // Split pieces are right-trimmed, so a literal ending in a blank, such as 'a ', must be
        // trimmed too or it could never match.
        return value.GetUnquotedLiteral().EndsWith(' ')
            ? TSqlIfConversionEmitter.Call("RTRIM", converted)
            : converted;
    }

    public static SqlExpr NullLiteral()
        => Sql.LiteralExpr(Sql.Literal(
            LiteralValue.Null));

    private static SqlExpr TruncateTo(SqlExpr converted, long length)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr("LEFT"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(converted),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(length.ToString(
                    System.Globalization.CultureInfo.InvariantCulture),
                    LiteralKind.Integer)))
            }));

    private static SqlExpr Transform(
        SqlExpr expr,
        TSqlScalarUdfFoldScope? scope,
        TSqlFunctionToSqlContext ctx)
    {
        // The previous scope is restored in finally. This matters because resolving a variable
        // re-enters `Transform` with an older scope, and the outer call must get its own scope
        // back.
        var previous = ctx.FoldScope;
        ctx.FoldScope = scope;
        try
        {
            var ast = (IAst)expr;
            TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref ast, ctx);
            // A translation result that is not an expression falls back to a NULL literal.
            return ast as SqlExpr ?? NullLiteral();
        }
        finally
        {
            ctx.FoldScope = previous;
        }
    }
}
