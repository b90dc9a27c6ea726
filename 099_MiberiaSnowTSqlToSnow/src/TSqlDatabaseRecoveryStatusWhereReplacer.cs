/*
 * Removes a WHERE clause whose whole condition is the database_id identity predicate that
 * TSqlDatabaseRecoveryStatusCatalog recognises. This happens only when the nearest enclosing
 * select body reads from the recovery status catalog. The base remove-node replacer carries out
 * the removal, and this class supplies only the applicability test.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatabaseRecoveryStatusWhereReplacer
    : BaseRemoveNodeReplacer<SqlWhereClause, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlDatabaseRecoveryStatusWhereReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlWhereClause node, TSqlToSnowContext ctx)
    {
        // Prefers the context's original WHERE clause over the current node when the context holds
        // one.
        var originalNode = ctx.OriginalNode as SqlWhereClause ?? node;
        // Takes the nearest SqlSelectBody ancestor; when there is none, a null FROM clause is
        // passed to the catalog check.
        var select = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        return TSqlDatabaseRecoveryStatusCatalog.IsSoleDatabaseIdIdentityPredicate(originalNode.Condition)
               && TSqlDatabaseRecoveryStatusCatalog.IsRecoveryStatusFromClause(
                   select?.FromClause,
                   ctx.SymbolResolver,
                   systemCatalogMapper);
    }
}
