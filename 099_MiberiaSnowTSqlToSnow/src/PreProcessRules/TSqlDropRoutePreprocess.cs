/*
 * Flags each Service Broker DROP ROUTE statement during preprocessing and attaches a fixed
 * explanation, because Snowflake has no Service Broker.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles DROP ROUTE statements.
///     Service Broker has no Snowflake equivalent.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDropRoutePreprocess : BaseSearchAstDelegate<TSqlDropRoute, TSqlPreProcessContext>
{
    /// <summary>
    /// Public constant text, passed as the extra reason of the issue comment.
    /// </summary>
    public const string RemovalReason =
        "DROP ROUTE HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO SERVICE BROKER.";

    protected override void Visit(TSqlDropRoute node, TSqlPreProcessContext ctx)
    {
        // Same call as the other rules, plus RemovalReason as the reason text.
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedPartition,
            RemovalReason);
    }
}
