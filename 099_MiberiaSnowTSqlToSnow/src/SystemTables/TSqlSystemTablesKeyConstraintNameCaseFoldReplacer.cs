using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

// === FOREIGN KEYS PROFILE ===
// Applies UPPER() to both sides of an equality/inequality comparison (`=`, `<>`, `!=`)
// between a string literal and a TABLE_CONSTRAINTS.CONSTRAINT_NAME column, so the
// comparison is case-insensitive. For key constraint name projection comparisons
// only one side is uppercased.
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesKeyConstraintNameCaseFoldReplacer
    : TSqlSingleReplaceAstDelegate<SqlComparisonOperation, SqlExpr, TSqlToSnowContext>
{
    readonly ISystemCatalogMapper systemCatalogMapper;

    /// <summary>
    /// Given its own priority level, which sets where it runs relative to the other system-table
    /// replacers.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.PandoraLevel;
    protected override object SelectionKey => ExtensibleAstDelegate<SqlComparisonOperation, TSqlToSnowContext>.AnyKey;

    [ImportingConstructor]
    public TSqlSystemTablesKeyConstraintNameCaseFoldReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlComparisonOperation node, TSqlToSnowContext ctx)
    {
        //Fast path for key constraint name projection comparisons
        if (TSqlDecorations.IsKeyConstraintNameProjectionComparison(node, ctx.ItemInstance))
            return true;

        //Only applies to plain equality/inequality comparisons without a quantifier
        if (node is not (SqlEql or SqlDifferent or SqlNotEq) || node.Alias is { HasValue: true })
            return false;

        // Either operand order is accepted: literal on the right or on the left.
        return TSqlSystemCatalogNameCaseFold.IsStringLiteral(node.Right) && KeyConstraintNameCaseFold.IsNameColumn(node.Left, ctx.SymbolResolver, systemCatalogMapper)
               || TSqlSystemCatalogNameCaseFold.IsStringLiteral(node.Left) && KeyConstraintNameCaseFold.IsNameColumn(node.Right, ctx.SymbolResolver, systemCatalogMapper);
    }

    protected override SqlExpr NewNode(SqlComparisonOperation node, TSqlToSnowContext ctx)
    {
        if (TSqlDecorations.IsKeyConstraintNameProjectionComparison(node, ctx.ItemInstance))
        {
            // Only the literal is upper-cased here, so the other side is compared exactly as
            // written.
            if (TSqlSystemCatalogNameCaseFold.IsStringLiteral(node.Left))
                return node.Copy(left: Miberia.Snow.Common.Utils.CaseSensitivityUtils.ApplyUpper(node.Left), trackerTokenSource: ctx);
            return node.Copy(right: Miberia.Snow.Common.Utils.CaseSensitivityUtils.ApplyUpper(node.Right), trackerTokenSource: ctx);
        }
        
        // Both sides are upper-cased so case differences on either side cannot cause a mismatch.
        return node.Copy(left: Miberia.Snow.Common.Utils.CaseSensitivityUtils.ApplyUpper(node.Left), right: Miberia.Snow.Common.Utils.CaseSensitivityUtils.ApplyUpper(node.Right), trackerTokenSource: ctx);
    }
}
