/*
 * Replaces an EXISTS predicate with the literal TRUE when
 * TSqlDatabaseRecoveryStatusCatalog.IsAccessibilityExistsPredicate accepts it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatabaseRecoveryStatusExistsReplacer
    : TSqlSingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlDatabaseRecoveryStatusExistsReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlExistsPredicate node, TSqlToSnowContext ctx)
    {
        // The test runs on the context's original node when that node is also an EXISTS predicate.
        // Otherwise it runs on the current node.
        var originalNode = ctx.OriginalNode as SqlExistsPredicate ?? node;
        return TSqlDatabaseRecoveryStatusCatalog.IsAccessibilityExistsPredicate(
            originalNode,
            ctx.SymbolResolver,
            systemCatalogMapper);
    }

    protected override SqlExpr NewNode(SqlExistsPredicate node, TSqlToSnowContext ctx)
    {
        return Sql.LiteralExpr(Sql.Literal(LiteralValue.True));
    }
}
