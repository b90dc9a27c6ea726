/*
 * Rewrites PERIOD constructor calls that no valid-time qualifier owns, along one of two paths
 * chosen by UsePeriodDatatype. IsApplicable and CanBuildNativeConstruct decide which argument
 * shapes each path accepts, and NewNode repeats the same shape checks to decide how the arguments
 * are emitted. The native path resolves the element's type through the context's symbol resolver
 * to find a granule. TdPeriodGranuleHelper then turns that granule into a DATEADD end bound.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Rewrites <c>PERIOD(...)</c> constructor calls that are not owned by a valid-time
/// qualifier.
///
/// Default (<c>context.UsePeriodDatatype == false</c>): the call is routed to
/// <c>PERIOD_UDF</c> with a period warning. When the second of two arguments is an
/// ending-bound constant, it is replaced by the matching maximum bound literal.
///
/// Flag on: the call becomes <c>PERIOD_CONSTRUCT</c>. A two-argument call with an
/// until-changed end bound gets the native maximum bound literal; other two-argument
/// calls keep their arguments; a one-argument call gets an end bound of the element
/// plus its type's granule.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string PeriodFunctionName = "PERIOD";
    private const string PeriodUdfName = "PERIOD_UDF";

    protected override object SelectionKey => PeriodFunctionName;

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // This check comes before the flag, so calls owned by a qualifier are left alone on both
        // paths.
        if (PeriodConversionUtils.IsOwnedByValidTimeQualifier(context.Parent))
        {
            return false;
        }

        if (context.UsePeriodDatatype)
        {
            return CanBuildNativeConstruct(node, context);
        }

        // With the flag off, calls are taken only when the period datatype is not being split.
        return !context.PeriodDataTypeShouldBeSplitted;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        if (ctx.UsePeriodDatatype)
        {
            return BuildNativeConstruct(node, ctx);
        }

        Sequence<SqlArgumentBase, SqlComma> allArgs = node.ArgumentList.Arguments;
        // Example: in a two-argument call whose second argument is a bare name accepted by
        // IsEndingBoundConstants, the first argument is kept and the name is replaced by the
        // literal that GetMaxBoundValue derives from the first argument's expression and that
        // name.
        if (allArgs.Count == 2 && FunctionArgumentUtils.GetExpression(allArgs.Last) is SqlSingleNameExpr lastArg &&
            PeriodConversionUtils.IsEndingBoundConstants(lastArg.Name.Text))
        {
            SqlArgument firstArg = (SqlArgument)allArgs.First;
            var maxArgList = new List<SqlArgumentBase> {
                firstArg,
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(
                    PeriodConversionUtils.GetMaxBoundValue(firstArg.Expr, lastArg.Name.Text)))) };
            return PeriodConversionUtils.GenerateUDFWithPeriodWarning(ctx, PeriodUdfName, Sql.ArgumentList(maxArgList));
        }

        // Calls of any other shape reach the UDF with their argument list unchanged.
        return PeriodConversionUtils.GenerateUDFWithPeriodWarning(ctx, PeriodUdfName, node.ArgumentList);
    }

    private static bool CanBuildNativeConstruct(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        Sequence<SqlArgumentBase, SqlComma>? args = node.ArgumentList?.Arguments;
        // A call without an argument list cannot be rebuilt, so the native path declines it.
        if (args == null)
        {
            return false;
        }

        switch (args.Count)
        {
            case 1:
                // A single argument is accepted only when its type resolves to a granule, because
                // BuildNativeConstruct needs that granule to build the end bound.
                return TryGetGranule(FunctionArgumentUtils.GetExpression(args.First), context, out _, out _);
            case 2:
                if (IsUntilChangedEndingBound(args.Last))
                {
                    return true;
                }

                // Until-changed is the only ending-bound constant the native path rewrites. Other
                // ending-bound constants make it decline, and ordinary second arguments are kept
                // as they are.
                return !IsEndingBoundArgument(args.Last);
            default:
                // Calls with zero arguments, or with three or more, never take the native path.
                return false;
        }
    }

    private static bool IsEndingBoundArgument(SqlArgumentBase argument)
    {
        return FunctionArgumentUtils.GetExpression(argument) is SqlSingleNameExpr endingBound
            && PeriodConversionUtils.IsEndingBoundConstants(endingBound.Name.Text);
    }

    private static bool IsUntilChangedEndingBound(SqlArgumentBase argument)
    {
        return FunctionArgumentUtils.GetExpression(argument) is SqlSingleNameExpr endingBound
            && PeriodConversionUtils.IsUntilChanged(endingBound.Name.Text);
    }

    private static SqlFunctionExpr BuildNativeConstruct(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        SqlSingleNameExpr resultFunctionName = Sql.SingleNameExpr("PERIOD_CONSTRUCT");
        Sequence<SqlArgumentBase, SqlComma> args = node.ArgumentList.Arguments;

        if (args.Count == 2)
        {
            // The until-changed bound becomes a native maximum bound literal built from the first
            // argument's expression. If the first argument is not a SqlArgument, the call falls to
            // the copy below with its arguments unchanged.
            if (IsUntilChangedEndingBound(args.Last) && args.First is SqlArgument firstArg)
            {
                var emittedArgs = new List<SqlArgumentBase>
                {
                    firstArg,
                    Sql.Argument(PeriodConversionUtils.BuildNativeMaxBoundLiteral(firstArg.Expr, ctx))
                };
                return node.Copy(resultFunctionName, Sql.ArgumentList(emittedArgs), ctx);
            }

            return node.Copy(resultFunctionName, node.ArgumentList, ctx);
        }

        // Only a one-argument call gets here, because CanBuildNativeConstruct admits only one or
        // two arguments.
        var singleArg = (SqlArgument)args.First;
        SqlExpr elementExpr = FunctionArgumentUtils.GetExpression(singleArg);
        // The result is discarded, because CanBuildNativeConstruct accepts a one-argument call
        // only when this same lookup succeeds. Example: a DATE element d becomes
        // PERIOD_CONSTRUCT(d, DATEADD(DAY, 1, d)).
        TryGetGranule(elementExpr, ctx, out string datePart, out int value);

        var intervalArgs = new List<SqlArgumentBase>
        {
            singleArg,
            Sql.Argument(TdPeriodGranuleHelper.BuildGranuleDateAdd(datePart, value, elementExpr))
        };

        return node.Copy(resultFunctionName, Sql.ArgumentList(intervalArgs), ctx);
    }

    private static bool TryGetGranule(SqlExpr elementExpr, T12ToSnowReplacerContext ctx, out string datePart, out int value)
    {
        // TdTypeSolver works out the element's type, looking names up through the context's symbol
        // resolver; a null type yields false.
        return TdPeriodGranuleHelper.TryGetGranule(
            T12Data.SymbolTable.TdTypeSolver.Instance.GetType(elementExpr, key => ctx.SymbolResolver.GetSymbol(key)),
            out datePart, out value);
    }
}
