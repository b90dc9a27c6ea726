/*
 * Replaces an IN predicate with a rebuilt kind predicate during the TSql->Snow and Sy->Snow
 * conversions. IsApplicable checks the claimed route, builds the predicate and stores it in the
 * local context, and NewNode returns that stored value, so NewNode depends on IsApplicable having
 * succeeded for the same node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Constants;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Replaces an IN predicate claimed by an object-kind route that retains its kind predicate
/// with the retained kind predicate built by TSqlSystemObjectKindPredicate.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemObjectKindInListReplacer : TSqlSingleReplaceAstDelegate<
    SqlInPredicate,
    SqlExpr,
    TSqlToSnowContext,
    TSqlSystemObjectKindContext>
{
    protected override bool IsApplicable(
        SqlInPredicate node, TSqlToSnowContext ctx, out TSqlSystemObjectKindContext localCtx)
    {
        localCtx = default;
        // Applies only when a route has claimed this node, that route is non-null, and it retains
        // its kind predicate.
        if (!TSqlSystemObjectKindReroute.TryGetClaimedRoute(node, ctx, out var route, out var objectKinds)
            || route is null
            || !route.RetainsKindPredicate)
        {
            return false;
        }

        localCtx.RetainedKindPredicate = TSqlSystemObjectKindPredicate.BuildRetainedKindPredicate(route, objectKinds!);
        // A null build result reports the node as not applicable rather than replacing it with
        // nothing.
        return localCtx.RetainedKindPredicate is not null;
    }

    protected override SqlExpr? NewNode(
        SqlInPredicate node, TSqlToSnowContext ctx, ref TSqlSystemObjectKindContext localCtx)
    {
        return localCtx.RetainedKindPredicate;
    }
}
