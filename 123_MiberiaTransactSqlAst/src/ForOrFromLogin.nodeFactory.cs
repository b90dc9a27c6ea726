/*
 * Backs TSqlForOrFromLogin.Factory. It creates error nodes from a location or from raw text, and
 * opens builders on existing nodes.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;


    public partial class TSqlForOrFromLogin : TSqlCompound
    {
        #region NodeFactory
        /// <summary>
        /// Node construction support.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlForOrFromLogin, TSqlForOrFromLogin.Builder>
        {
            protected override TSqlForOrFromLogin CreateErrorNode(ref LocationInfo location)
            {
                // The empty-node constructor flags the node as an error in the base and leaves
                // ForOrFrom, Login and LoginName null.
                return new TSqlForOrFromLogin(ref location);
            }

            protected override TSqlForOrFromLogin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlForOrFromLogin(text);
            }

            public override TSqlForOrFromLogin.Builder CreateBuilder(TSqlForOrFromLogin node)
            {
                // The node passed in becomes the builder's origin, and its ForOrFrom and LoginName
                // seed the builder.
                return new TSqlForOrFromLogin.Builder(node);
            }
        }

        #endregion
    }
}
