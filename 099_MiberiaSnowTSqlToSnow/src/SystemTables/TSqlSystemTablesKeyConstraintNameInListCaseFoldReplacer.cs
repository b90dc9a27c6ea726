using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

// === FOREIGN KEYS PROFILE ===
// `nameColumn IN ('a', 'b', 'c')` is rewritten to `UPPER(nameColumn) IN (...)` with the
// literal value list folded, so the membership test against the
// TABLE_CONSTRAINTS.CONSTRAINT_NAME column (via KeyConstraintNameCaseFold) is
// case-insensitive. For key constraint name projection comparisons only the
// predicand is uppercased.
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesKeyConstraintNameInListCaseFoldReplacer
    : TSqlSingleReplaceAstDelegate<SqlInPredicate, SqlExpr, TSqlToSnowContext>
{
    readonly ISystemCatalogMapper systemCatalogMapper;

    /// <summary>
    /// Runs at NoSchema priority, which differs from the scalar comparison replacer's level.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.NoSchema;
    protected override object SelectionKey => ExtensibleAstDelegate<SqlInPredicate, TSqlToSnowContext>.AnyKey;

    [ImportingConstructor]
    public TSqlSystemTablesKeyConstraintNameInListCaseFoldReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlInPredicate node, TSqlToSnowContext ctx)
    {
        // Projection comparisons bypass the literal-list check, so a subquery or a non-literal
        // list is accepted too.
        if (TSqlDecorations.IsKeyConstraintNameProjectionComparison(node, ctx.ItemInstance))
            return true;
        
        // Every IN value must be a literal; a list containing any expression is left untouched.
        return TSqlSystemCatalogNameCaseFold.IsLiteralValueList(node.InPredicateValue)
               && KeyConstraintNameCaseFold.IsNameColumn(node.RowValuePredicand, ctx.SymbolResolver, systemCatalogMapper);
    }
    
    protected override SqlExpr NewNode(SqlInPredicate node, TSqlToSnowContext ctx)
    {
        if (TSqlDecorations.IsKeyConstraintNameProjectionComparison(node, ctx.ItemInstance))
            return node.Copy( rowValuePredicand: Miberia.Snow.Common.Utils.CaseSensitivityUtils.ApplyUpper(node.RowValuePredicand), trackerTokenSource: ctx);
        return node.Copy(
            rowValuePredicand: Miberia.Snow.Common.Utils.CaseSensitivityUtils.ApplyUpper(node.RowValuePredicand),
            inPredicateValue: TSqlSystemCatalogNameCaseFold.FoldValueList(node.InPredicateValue),
            trackerTokenSource: ctx);
    }
}
