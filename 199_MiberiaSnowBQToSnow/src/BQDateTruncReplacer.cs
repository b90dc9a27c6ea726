using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using BQ = Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Converts BigQuery <c>DATE_TRUNC(date, part)</c> to Snowflake <c>DATE_TRUNC</c>.
/// <para>
/// The part argument is either a part name (e.g. <c>WEEK</c>, <c>ISOWEEK</c>, <c>ISOYEAR</c>)
/// to be rewritten, or a function expression wrapping the weekday offset
/// (e.g. <c>WEEK(SUNDAY)</c>).
/// </para>
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDateTruncReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    /// <summary>
    /// Matched by function name; IsApplicable narrows which DATE_TRUNC calls are rewritten.
    /// </summary>
    protected override object SelectionKey => "DATE_TRUNC";
    
    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        // Needs exactly two arguments with a plain last argument; anything else is left untouched.
        if (node.ArgumentList.Arguments.Count != 2
            || node.ArgumentList.Arguments.Last is not SqlArgument { Expr: var partExpr })
        {
            return false;
        }

        // A bare part name qualifies only when BQDateWeekUtils lists it as supported, compared in
        // upper case.
        if (partExpr is SqlSingleNameExpr partName)
        {
            return BQDateWeekUtils.SupportedNamedParts.Contains(partName.GetName(NameFormat.Simple).ToUpperInvariant());
        }

        // A function-style part such as WEEK(SUNDAY) qualifies only when its weekday offset can be
        // resolved.
        return partExpr is SqlFunctionExpr weekFn
            && BQDateWeekUtils.TryGetWeekdayOffset(weekFn, out _);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        var dateArg = arguments[0];

        if (arguments.Last is not SqlArgument { Expr: var partExpr })
        {
            return null;
        }

        // The weekday form is tried first, so WEEK(SUNDAY) is built with its offset before any
        // name check.
        if (partExpr is SqlFunctionExpr weekFunction
            && BQDateWeekUtils.TryGetWeekdayOffset(weekFunction, out var offset))
        {
            return BQDateWeekUtils.BuildWeekTruncate(dateArg, offset);
        }

        if (partExpr is SqlSingleNameExpr partIdent)
        {
            var partName = partIdent.GetName(NameFormat.Simple).ToUpperInvariant();
            return BuildNamedPartTrunc(node, ctx, partName, dateArg);
        }

        // Unreachable when IsApplicable passed, since it admits only these two part shapes.
        return null;
    }

    /// <summary>
    /// Maps known BQ date-part keywords that need special handling; any other name is kept as the part literal.
    /// <c>ISOYEAR</c> → Snowflake has no equivalent, so we emit <c>DATE_TRUNC('WEEK', DATE_FROM_PARTS(YEAROFWEEKISO(date), 1, 4))</c>.
    /// </summary>
    private static SqlExpr BuildNamedPartTrunc(SqlFunctionExpr node, BQToSnowContext ctx, string partName, SqlArgumentBase dateArg)
    {
        // Plain WEEK is built with offset 0, the same path as WEEK(SUNDAY)-style parts.
        if (partName.Equals("WEEK", StringComparison.OrdinalIgnoreCase))
        {
            return BQDateWeekUtils.BuildWeekTruncate(dateArg, weekdayOffset: 0);
        }
        if (partName.Equals("ISOWEEK", StringComparison.OrdinalIgnoreCase))
        {
            // ISOWEEK is emitted as Snowflake's WEEK truncation.
            return BQDateWeekUtils.BuildDateTrunc("WEEK", dateArg);
        }
        if (partName.Equals("ISOYEAR", StringComparison.OrdinalIgnoreCase))
        {
            return BuildIsoYearTrunc(dateArg);
        }
        // Any other supported name is passed as a literal part, and the arguments are reversed to
        // (part, date).
        var partArg = Sql.Argument(Sql.LiteralExpr(partName));
        return node.Copy(argumentList: Sql.ArgumentList([partArg, dateArg]), trackerTokenSource: ctx);
    }

    private static SqlFunctionExpr BuildIsoYearTrunc(SqlArgumentBase dateArg)
    {
        var yearOfWeekIsoCall = BQDateWeekUtils.FuncExpr("YEAROFWEEKISO", dateArg);
        // For example, 2021-01-01 has ISO year 2020, so this yields DATE_TRUNC('WEEK',
        // 2020-01-04), the Monday 2019-12-30.
        var datePartsCall = BQDateWeekUtils.FuncExpr("DATE_FROM_PARTS",
            Sql.Argument(yearOfWeekIsoCall),
            Sql.Argument(Sql.SignedNumericLiteral(1)),
            Sql.Argument(Sql.SignedNumericLiteral(4)) // Jan 4th is always inside ISO week 1
        );

        return BQDateWeekUtils.BuildDateTrunc("WEEK", Sql.Argument(datePartsCall));
    }
}
