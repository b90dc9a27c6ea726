using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Converts BigQuery <c>EXTRACT(part FROM date)</c> calls to Snowflake equivalents.
/// <para>
/// Mapping:
/// <list type="bullet">
///   <item><c>DAYOFWEEK</c> → Snowflake <c>EXTRACT(DAYOFWEEK ...) + 1</c>.</item>
///   <item><c>ISOWEEK</c>   → Snowflake <c>WEEKISO</c>.</item>
///   <item><c>YEAR</c>, <c>QUARTER</c>, <c>MONTH</c>, <c>DAY</c>, <c>DAYOFYEAR</c>, <c>HOUR</c>, <c>MINUTE</c>, <c>SECOND</c> → kept as written.</item>
/// </list>
/// </para>
/// <para>
/// Other parts (WEEK, ISOYEAR, MILLISECOND, DATE ...) Snowflake lacks or numbers otherwise; they keep the not-supported marker.
/// </para>
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQExtractReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    /// <summary>
    /// Added to Snowflake's result to match BigQuery's day numbering, e.g. 0 becomes 1.
    /// </summary>
    private const int DayOfWeekOffset = 1;

    private static readonly HashSet<string> SupportedParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "DAYOFWEEK",
        "ISOWEEK"
    };

    private static readonly HashSet<string> SnowflakeParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "YEAR", "QUARTER", "MONTH", "DAY", "DAYOFYEAR", "HOUR", "MINUTE", "SECOND"
    };

    private static readonly Dictionary<string, string> PartRenames =
        new(StringComparer.OrdinalIgnoreCase)
        {
            { "ISOWEEK", "WEEKISO" }
        };

    protected override object SelectionKey => "EXTRACT";

    /// <summary>
    /// Only a plain name in the first argument qualifies; other parts are left to other rules.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context) =>
        FunctionArgumentUtils.GetArgumentAt(node, 0) is { } first
        && FunctionArgumentUtils.GetExpression<SqlSingleNameExpr>(first)?.Name.Text is { } partName
        && (SupportedParts.Contains(partName) || SnowflakeParts.Contains(partName));

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        // Marked transpiled on the original node before the rewrite; the rewrite itself can still
        // return null.
        AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, Miberia.Snow.Assessment.FunctionMigrationStatus.Transformation);
        var firstArgument = FunctionArgumentUtils.GetArgumentAt(node, 0);
        var partName = firstArgument is null ? null : FunctionArgumentUtils.GetExpression<SqlSingleNameExpr>(firstArgument)?.Name.Text;

        if (partName == null)
        {
            return null;
        }

        // A part Snowflake reads as BigQuery does keeps the call as written: a direct migration.
        if (SnowflakeParts.Contains(partName))
        {
            AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, Miberia.Snow.Assessment.FunctionMigrationStatus.Direct);
            return node;
        }

        // Renamed parts such as ISOWEEK need no arithmetic; only DAYOFWEEK reaches the +1 below.
        if (PartRenames.TryGetValue(partName, out var snowflakePart))
        {
            return RenamePart(node, ctx, snowflakePart);
        }

        // Wraps the whole EXTRACT call in parentheses-free addition: EXTRACT(DAYOFWEEK FROM d) +
        // 1.
        return Sql.Plus(node, Sql.SignedNumericLiteral(DayOfWeekOffset));
    }

    private static SqlFunctionExpr RenamePart(SqlFunctionExpr node, BQToSnowContext ctx, string snowflakePart)
    {
        // The composite argument holds both the part and its FROM expression; only the part name
        // is replaced.
        var partArg = FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(node, 0);
        if (partArg is null)
        {
            return null;
        }

        var newPartArg = partArg.Copy(argument: Sql.Argument(Sql.SingleNameExpr(Sql.Ident(snowflakePart))), trackerTokenSource: ctx);
        // The new list holds just the rebuilt composite argument, which still carries the date
        // expression.
        return node.Copy(argumentList: Sql.ArgumentList([newPartArg]), trackerTokenSource: ctx);
    }
}
