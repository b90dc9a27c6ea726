/*
 * Stores a BareTargetAliasInfo on an UPDATE SET element under BareTargetAliasKey in an
 * IDecorable's decoration store, and reads it back later from the same node and store.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Update;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static partial class TSqlDecorations
{
    public static void SetDecorationForBareTargetAlias(
        this TSqlUpdateSetExprElement node,
        IDecorable instance,
        BareTargetAliasInfo info)
        => instance.GetDecoration<BareTargetAliasInfo>(BareTargetAliasKey)
            .Save(node, info);

    public static BareTargetAliasInfo? GetDecorationForBareTargetAlias(
        this TSqlUpdateSetExprElement node,
        IDecorable instance)
        => GetDecoration<BareTargetAliasInfo>(node, instance, BareTargetAliasKey);
}
