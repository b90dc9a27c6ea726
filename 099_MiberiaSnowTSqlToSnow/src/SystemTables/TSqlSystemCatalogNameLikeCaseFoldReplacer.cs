using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Folds both operands of <c>&lt;name&gt; LIKE '&lt;pattern&gt;'</c> when
/// <c>name</c> is a rerouted catalog column and the pattern is a string literal
/// without an <c>ESCAPE</c> clause.
/// </summary>
/// <remarks>
/// <c>%</c> and <c>_</c> are case-neutral, so uppercasing the pattern cannot change its
/// meaning.
/// </remarks>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemCatalogNameLikeCaseFoldReplacer : TSqlSingleReplaceAstDelegate<SqlLikeExpression, SqlExpr, TSqlToSnowContext>
{
    internal readonly ISystemCatalogMapper SystemCatalogMapper;

    protected override object SelectionKey => AnyKey;

    [ImportingConstructor]
    public TSqlSystemCatalogNameLikeCaseFoldReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.SystemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlLikeExpression node, TSqlToSnowContext ctx)
    {
        // A pattern with ESCAPE is skipped, so an escape character and the pattern are never
        // folded apart from each other.
        return TSqlSystemCatalogNameCaseFold.IsStringLiteral(node.Right)
               && !node.EscapeSpecifier.HasValue
               && TSqlSystemCatalogNameCaseFold.IsReroutedNameColumn(node.Left, ctx, SystemCatalogMapper);
    }

    protected override SqlExpr NewNode(SqlLikeExpression node, TSqlToSnowContext ctx)
    {
        // Only the operands are folded; the escape slot stays null, which matches the no-ESCAPE
        // condition in IsApplicable.
        return node.Copy(
            CaseSensitivityUtils.ApplyUpper(node.Left),
            null,
            CaseSensitivityUtils.ApplyUpper(node.Right),
            null,
            ctx);
    }
}
