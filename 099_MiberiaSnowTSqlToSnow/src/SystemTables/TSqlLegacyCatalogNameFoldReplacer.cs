using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Wraps both sides of a legacy catalog name comparison that the source
/// matched case-insensitively in UPPER, so the comparison keeps matching
/// regardless of case.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLegacyCatalogNameFoldReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// Only comparisons marked earlier as case-insensitively equal names are folded.
    /// </summary>
    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
        => Decorations.GetLegacyCatalogJoinPredicateKind(node, ctx.ItemInstance)
            is Common.LegacyCatalogJoinPredicateKind.NameFold;

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        SqlExpr left = UpperOf(node.Left);
        SqlExpr right = UpperOf(node.Right);
        // The operator argument is left at default while both operands are replaced.
        SqlEql converted = node.Copy(
            left,
            default,
            right,
            ctx);
        // The result is flagged, since upper-casing both sides changes how the comparison treats
        // case.
        EwiProcessor.AddEwiDecoration(
            converted,
            ctx,
            IssueName.ConvertedFunctionNameCaseInvariance,
            CommentPos.Right,
            []);

        return converted;
    }

    /// <summary>
    /// Wraps an operand in an upper-casing of its text.
    /// </summary>
    /// <param name="operand">The operand to wrap.</param>
    private static SqlExpr UpperOf(SqlExpr operand)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr("UPPER"),
            Sql.ArgumentList(new[] { Sql.Argument(operand) }));
}
