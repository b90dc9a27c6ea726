/*
 * For qualified names that pass the aliased object-id reference test, asks
 * TSqlSystemObjectKindIdentityOperand for an identity, using the node's current ancestors and the
 * injected catalog mapper. On success it records three decorations: the comparand catalog on the
 * name itself, and markers on the comparison and comparand body nodes that the identity reports.
 * When no identity is found, nothing is recorded.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemObjectKindIdentityOperandPreprocess : BaseSearchAstDelegate<TSqlQualifiedNameExpr, TSqlPreProcessContext>
    {
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlSystemObjectKindIdentityOperandPreprocess(ISystemCatalogMapper systemCatalogMapper)
        {
            // The mapper is supplied through MEF's ImportingConstructor and is only read, inside
            // TryGetIdentity.
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlPreProcessContext ctx)
        {
            // Only qualified names for which this returns true are passed on to EnterNodeLogic.
            return TSqlSystemObjectKindIdentityOperand.IsAliasedObjectIdReference(node);
        }

        protected override void EnterNodeLogic(TSqlQualifiedNameExpr node, TSqlPreProcessContext ctx)
        {
            // The ancestor chain is copied once into a list, so TryGetIdentity works on a fixed
            // snapshot of the parents at this point in the walk.
            List<Compound> parents = [.. ctx.GetParents()];
            if (TSqlSystemObjectKindIdentityOperand.TryGetIdentity(node, parents, systemCatalogMapper, out TSqlSystemObjectKindIdentityOperand.ObjectIdIdentity? identity))
            {
                TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityComparandCatalog(
                    node, ctx.ItemInstance, identity.Value.ComparandCatalog);
                TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityComparison(
                    identity.Value.Comparison, ctx.ItemInstance);
                TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityComparandBody(
                    identity.Value.ComparandBody, ctx.ItemInstance);
            }
        }
    }
}
