/*
 * Upper-cases both sides of a LIKE so a match on a key-constraint name column ignores case. The
 * node is rewritten only when its escape, its right-hand pattern and its left-hand column all pass
 * the KeyConstraintNameCaseFold checks. The delegate is offered every LIKE node through AnyKey and
 * runs at Target priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesKeyConstraintNameLikeCaseFoldReplacer :
    TSqlSingleReplaceAstDelegate<SqlLikeExpression, SqlExpr, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    public override PriorityLevel SCPriority => PriorityLevel.Target;

    protected override object SelectionKey => ExtensibleAstDelegate<SqlLikeExpression, TSqlToSnowContext>.AnyKey;

    [ImportingConstructor]
    public TSqlSystemTablesKeyConstraintNameLikeCaseFoldReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlLikeExpression node, TSqlToSnowContext ctx)
    {
        // All three checks must hold. If any one fails, the LIKE is left unchanged.
        return KeyConstraintNameCaseFold.IsFoldableEscape(node.EscapeSpecifier)
            && KeyConstraintNameCaseFold.IsFoldablePattern(node.Right)
            && KeyConstraintNameCaseFold.IsNameColumn(node.Left, ctx.SymbolResolver, systemCatalogMapper);
    }

    protected override SqlExpr NewNode(SqlLikeExpression node, TSqlToSnowContext ctx)
    {
        // Both operands are wrapped by the same helper so that they are folded the same way. For
        // example, name LIKE 'pk_%' becomes UPPER-wrapped name LIKE UPPER-wrapped 'pk_%'.
        var left = CaseSensitivityUtils.ApplyUpper(node.Left);
        var right = CaseSensitivityUtils.ApplyUpper(node.Right);
        // The copy is built from the upper-cased left and right operands, with null passed for the
        // other two slots.
        return node.Copy(left, null, right, null, ctx);
    }
}
