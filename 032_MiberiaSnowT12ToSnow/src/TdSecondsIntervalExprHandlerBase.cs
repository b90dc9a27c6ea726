/*
 * Holds the shared logic for the seconds-interval expression handlers. A node is handled only when
 * Snow-script migration is on, the node's stamped rewrite kind equals the subclass's Kind, and
 * TdSecondsIntervalEmitter can build it. NewNode then passes the whole rewrite to the emitter with
 * that same Kind, and relies on IsApplicable having already passed.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Interfaces;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;
using System.Numerics;

namespace Miberia.Snow.T12ToSnow;

public abstract class TdSecondsIntervalExprHandlerBase : ITdSqlExprHandler
{
    public PriorityLevel SCPriority => PriorityLevel.Highest;

    public bool IsApplicable(SqlExpr node, T12ToSnowReplacerContext context)
    {
        if (!context.ShouldMigrateToSnowScript)
            return false;

        // sibling handlers share one priority, so priority alone cannot
        // disambiguate - ask the node's stamped kind which construct this handler owns.
        SecondsIntervalRewriteKind? kind = TdDecorations.GetSecondsIntervalRewriteKind(node, context.ItemInstance);
        return kind == Kind && TdSecondsIntervalEmitter.CanBuildExpression(Kind, node);
    }

    public SqlExpr NewNode(SqlExpr node, T12ToSnowReplacerContext context)
    {
        return TdSecondsIntervalEmitter.BuildExpression(Kind, node);
    }

    /// <summary>
    /// The shown subclasses each return a different kind, so none of them accepts a node that
    /// another one also accepts.
    /// </summary>
    protected abstract SecondsIntervalRewriteKind Kind { get; }

}
