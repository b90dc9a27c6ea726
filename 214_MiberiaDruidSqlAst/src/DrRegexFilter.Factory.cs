/*
 * Provides the shared factory for DrRegexFilter nodes through a private NodeFactory that is
 * created lazily and then reused. It builds error nodes from either a location or raw text, and
 * builders that start from an existing filter's members.
 */
namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;

    public partial class DrRegexFilter
    {
        /// <summary>
        /// Null until the Factory getter first runs; the getter then stores and returns this same
        /// instance.
        /// </summary>
        private static NodeFactory factory;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrRegexFilter, DrRegexFilter.Builder>
        {
            /// <summary>
            /// The chosen constructor marks the base node as an error and sets neither Dimension
            /// nor Pattern.
            /// </summary>
            protected override DrRegexFilter CreateErrorNode(ref LocationInfo location)
            {
                return new DrRegexFilter(ref location);
            }

            protected override DrRegexFilter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrRegexFilter(text);
            }

            public override DrRegexFilter.Builder CreateBuilder(DrRegexFilter node)
            {
                return new DrRegexFilter.Builder(node);
            }
        }
        
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DrRegexFilter, DrRegexFilter.Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
    }
}
