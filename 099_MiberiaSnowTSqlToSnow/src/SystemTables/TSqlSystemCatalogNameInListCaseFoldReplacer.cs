/*
 * Rewrites a [NOT] IN predicate over a rerouted catalog name column so that the predicand and
 * every element of its value list are upper-folded. IsApplicable requires a non-empty
 * parenthesized list that holds only string literals. A list with any non-literal element is
 * therefore left unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Folds the predicand and the value list of <c>&lt;name&gt; [NOT] IN ('...', '...')</c> when
/// <c>name</c> is a rerouted catalog column and the list holds only string literals.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemCatalogNameInListCaseFoldReplacer : TSqlSingleReplaceAstDelegate<SqlInPredicate, SqlExpr, TSqlToSnowContext>
{
    internal readonly ISystemCatalogMapper SystemCatalogMapper;

    protected override object SelectionKey => AnyKey;

    [ImportingConstructor]
    public TSqlSystemCatalogNameInListCaseFoldReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.SystemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlInPredicate node, TSqlToSnowContext ctx)
    {
        // An empty list, or one that mixes a column or expression with literals, fails here before
        // IsReroutedNameColumn resolves the column symbol.
        return TSqlSystemCatalogNameCaseFold.IsLiteralValueList(node.InPredicateValue)
               && TSqlSystemCatalogNameCaseFold.IsReroutedNameColumn(
                   node.RowValuePredicand, ctx, SystemCatalogMapper);
    }

    protected override SqlExpr NewNode(SqlInPredicate node, TSqlToSnowContext ctx)
    {
        // FoldValueList rebuilds the parenthesized list one element at a time, so ('a', 'b')
        // becomes a new list with each literal passed through ApplyUpper.
        return node.Copy(
            CaseSensitivityUtils.ApplyUpper(node.RowValuePredicand),
            null,
            TSqlSystemCatalogNameCaseFold.FoldValueList(node.InPredicateValue),
            ctx);
    }
}
