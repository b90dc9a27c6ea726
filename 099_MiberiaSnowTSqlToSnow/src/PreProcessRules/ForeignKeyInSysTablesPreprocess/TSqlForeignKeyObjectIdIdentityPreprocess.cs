/*
 * Finds qualified names that TSqlForeignKeyObjectIdIdentity treats as aliased object-id references
 * and asks it to admit each one, given the chain of enclosing nodes. On success the name is
 * decorated. When the admitted identity has a join restriction site, that join also gets the
 * identity's aliases and the owning query body is marked as its scope.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.ForeignKeyInSysTablesPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForeignKeyObjectIdIdentityPreprocess
    : BaseSearchAstDelegate<TSqlQualifiedNameExpr, TSqlPreProcessContext>
{
    protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlPreProcessContext ctx) =>
        TSqlForeignKeyObjectIdIdentity.IsAliasedObjectIdReference(node);

    protected override void EnterNodeLogic(TSqlQualifiedNameExpr node, TSqlPreProcessContext ctx)
    {
        var parents = ctx.GetParents();
        // The parents are copied into a List<Compound>, sized to the parent count, because
        // TryAdmit takes that list type.
        var parentList = new List<Compound>(parents.Count);
        foreach (var parent in parents)
            parentList.Add(parent);
        if (!TSqlForeignKeyObjectIdIdentity.TryAdmit(node, parentList, out var identity)) return;
        TSqlDecorations.SetForeignKeyObjectIdIdentity(node, ctx.ItemInstance);
        var join = identity.JoinRestrictionSite;
        // Without a join restriction site, only the name itself carries a decoration.
        if (join is null) return;
        TSqlDecorations.SetForeignKeyIdentityJoinRestriction(join, identity.Aliases, ctx.ItemInstance);
        TSqlDecorations.SetForeignKeyIdentityJoinScope(identity.Body, ctx.ItemInstance);
    }
}
