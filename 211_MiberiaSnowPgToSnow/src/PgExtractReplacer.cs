/*
 * Rewrites EXTRACT calls whose first argument has the "datepart FROM expr" form, and is exported
 * for four source dialects into Snow. IsApplicable reads the date part text through the injected
 * builder and accepts only names in SupportedDateParts. NewNode passes names found in
 * TranslatedDateParts to a per-name translation. It rebuilds every other call with the date part
 * emitted as a plain identifier. Both methods, and every translation branch, call ExtractBuilder,
 * which supplies the date part text and the EXTRACT, ceiling, floor and nanosecond
 * sub-expressions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Replace ...extracts in PostgreSQL... with ...extract from SnowFlake...
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgExtractReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, PgToSnowContext>
{
    /// <summary>
    /// Reads the date part text and builds the EXTRACT, ceiling, floor and nanosecond
    /// sub-expressions that the translations assemble.
    /// </summary>
    private readonly IPgExtractBuilder ExtractBuilder;

    /// <summary>
    /// With AllowDefault set, MEF passes null instead of failing composition when no
    /// IPgExtractBuilder export exists.
    /// </summary>
    [ImportingConstructor]
    public PgExtractReplacer(
        [Import(AllowDefault = true)]
        IPgExtractBuilder extractBuilder
        )
    {
        ExtractBuilder = extractBuilder;
    }

    /// <summary>
    /// Case-insensitive, so "dow" and "DOW" both match; an EXTRACT whose date part is not listed is
    /// left as it was.
    /// </summary>
    private static readonly HashSet<string> SupportedDateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "DAY",
        "DOW",
        "DOY",
        "EPOCH",
        "HOUR",
        "MINUTE",
        "MONTH",
        "QUARTER",
        "SECOND",
        "WEEK",
        "YEAR",
        "CENTURY",
        "DECADE",
        "ISODOW",
        "ISOYEAR",
        "MICROSECONDS",
        "MILLENNIUM",
        "MILLISECONDS"
    };

    /// <summary>
    /// Every name here must have an arm in TranslateUnsupportedDatePart; a name missing from the
    /// switch reaches the default arm and throws.
    /// </summary>
    private static readonly HashSet<string> TranslatedDateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "CENTURY",
        "DECADE",
        "ISODOW",
        "ISOYEAR",
        "MICROSECONDS",
        "MILLENNIUM",
        "MILLISECONDS"
    };

    protected override object SelectionKey => "EXTRACT";

    protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        // The call must have a composite first argument and a known date part; for example,
        // EXTRACT(dow FROM ts) passes.
        return node.ArgumentList.Arguments.First is SqlCompositeArgument compositeArgument
            && SupportedDateParts.Contains(ExtractBuilder.GetDatePartText(compositeArgument));
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        // Position 0 is the composite argument that IsApplicable already type-checked.
        var compositeArgument = node.ArgumentList.Arguments.GetArgumentAt<SqlCompositeArgument>(0);
        var datePart = ExtractBuilder.GetDatePartText(compositeArgument);

        if (TranslatedDateParts.Contains(datePart))
        {
            return TranslateUnsupportedDatePart(node, compositeArgument, datePart, ctx);
        }

        // The composite argument is copied with only its date part replaced, so its FROM
        // post-argument is kept; EXTRACT(year FROM ts) keeps its FROM ts.
        var args = Sql.ArgumentList(
            [compositeArgument.Copy(argument: Sql.Argument(Sql.SingleNameExpr(Sql.Ident(datePart))))]);
        return node.Copy(argumentList: args);
    }

    private SqlExpr TranslateUnsupportedDatePart(
        SqlFunctionExpr node,
        SqlCompositeArgument compositeArgument,
        string datePart,
        PgToSnowContext ctx)
    {
        // The timestamp from the FROM post-argument feeds the ISODOW, ISOYEAR and sub-second
        // branches directly.
        var timestampExpr = FunctionArgumentUtils.GetFirstPostArgumentOfType<SqlFromExprPostArgument>(compositeArgument).Expr;
        // The set lookup ignored case, but this switch does not; without ToUpperInvariant,
        // "century" would reach the default arm and throw.
        return datePart.ToUpperInvariant() switch
        {
            // Snow has no CENTURY datepart; emit (YEAR / 100 ROUND UP).
            "CENTURY" => ExtractBuilder.CreateCeilOfExtractYearDiv(node, compositeArgument, 100, ctx),
            // Snow has no DECADE datepart; emit (YEAR / 10 TRUNCATE).
            "DECADE" => ExtractBuilder.CreateFloorOfExtractYearDiv(node, compositeArgument, 10, ctx),
            // Snow has no ISODOW datepart; delegate ISO weekday math to Snow's built-in.
            "ISODOW" => PgFunctionUtils.CreateNewFunction("DAYOFWEEKISO", Sql.Argument(timestampExpr)),
            // Snow has no ISOYEAR datepart; delegate ISO year math to Snow's built-in.
            "ISOYEAR" => PgFunctionUtils.CreateNewFunction("YEAROFWEEKISO", Sql.Argument(timestampExpr)),
            // Snow has no MICROSECONDS datepart; rebuild it from the seconds and nanoseconds.
            "MICROSECONDS" => CreateMicrosecondsExpr(node, compositeArgument, timestampExpr, ctx),
            // Snow has no MILLENNIUM datepart; emit (YEAR / 1000 ROUND UP).
            "MILLENNIUM" => ExtractBuilder.CreateCeilOfExtractYearDiv(node, compositeArgument, 1000, ctx),
            // Snow has no MILLISECONDS datepart; rebuild it from the seconds and nanoseconds.
            "MILLISECONDS" => CreateMillisecondsExpr(node, compositeArgument, timestampExpr, ctx),
            _ => throw new InvalidOperationException($"Unexpected date part: {datePart}")
        };
    }

    // MICROSECONDS(ts) = SECOND(ts) * 1000000 + ((NANOSECOND(ts) / 1000) TRUNCATE)
    private SqlExpr CreateMicrosecondsExpr(
        SqlFunctionExpr node,
        SqlCompositeArgument compositeArgument,
        SqlExpr timestampExpr,
        PgToSnowContext ctx)
    {
        // If SECOND yields 12 and the nanosecond value is 345678901, the floored division gives
        // 345678 and the sum is 12000000 + 345678 = 12345678.
        var secondPart = ExtractBuilder.CreateExtractWithDatePart(node, compositeArgument, "SECOND", ctx);
        var secondMicroseconds = Sql.Mult(secondPart, Sql.SignedNumericLiteral(1000000));
        var subSecondPart = ExtractBuilder.CreateFloorOfNanosecondDiv(timestampExpr, 1000);
        return Sql.Plus(secondMicroseconds, subSecondPart);
    }

    // MILLISECONDS(ts) = SECOND(ts) * 1000 + NANOSECOND(ts) / 1000000
    private SqlExpr CreateMillisecondsExpr(
        SqlFunctionExpr node,
        SqlCompositeArgument compositeArgument,
        SqlExpr timestampExpr,
        PgToSnowContext ctx)
    {
        var secondPart = ExtractBuilder.CreateExtractWithDatePart(node, compositeArgument, "SECOND", ctx);
        var secondMilliseconds = Sql.Mult(secondPart, Sql.SignedNumericLiteral(1000));
        // The nanosecond quotient is not wrapped in a floor, so for 345678901 the sum is 12000
        // plus whatever the division 345678901 / 1000000 yields.
        var subSecondMilliseconds = Sql.Div(
            ExtractBuilder.CreateDatePartNanosecond(timestampExpr),
            Sql.SignedNumericLiteral(1000000));
        return Sql.Plus(secondMilliseconds, subSecondMilliseconds);
    }
}
