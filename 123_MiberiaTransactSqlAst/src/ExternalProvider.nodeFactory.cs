/*
 * Supplies the node factory behind TSqlExternalProvider.Factory. It creates placeholder nodes from
 * a location or from raw text, and opens builders on existing nodes.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;


    public partial class TSqlExternalProvider : TSqlCompound
    {
        #region NodeFactory
        /// <summary>
        /// Node construction support.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlExternalProvider, TSqlExternalProvider.Builder>
        {
            protected override TSqlExternalProvider CreateErrorNode(ref LocationInfo location)
            {
                // Uses the empty-node constructor, which passes true as the error flag to the base
                // and leaves all three keyword members null.
                return new TSqlExternalProvider(ref location);
            }

            protected override TSqlExternalProvider CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExternalProvider(text);
            }

            public override TSqlExternalProvider.Builder CreateBuilder(TSqlExternalProvider node)
            {
                // The node becomes the builder's origin, so the builder starts from that node's
                // ForOrFrom.
                return new TSqlExternalProvider.Builder(node);
            }
        }

        #endregion
    }

}
