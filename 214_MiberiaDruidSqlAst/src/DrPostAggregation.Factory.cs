/*
 * Supplies the shared factory for DrPostAggregation nodes. A single private NodeFactory is created
 * on the first read of Factory and reused after that. It makes error nodes from a location or from
 * raw text, and makes builders seeded from an existing node.
 */
namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;

    public partial class DrPostAggregation
    {
        /// <summary>
        /// Stays null until Factory is first read, then holds the one NodeFactory instance.
        /// </summary>
        private static NodeFactory factory;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrPostAggregation, DrPostAggregation.Builder>
        {
            /// <summary>
            /// Uses the constructor that passes true as the base isError flag and leaves both
            /// members null.
            /// </summary>
            protected override DrPostAggregation CreateErrorNode(ref LocationInfo location)
            {
                return new DrPostAggregation(ref location);
            }

            protected override DrPostAggregation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrPostAggregation(text);
            }

            public override DrPostAggregation.Builder CreateBuilder(DrPostAggregation node)
            {
                return new DrPostAggregation.Builder(node);
            }
        }
        
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DrPostAggregation, DrPostAggregation.Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
    }
}
