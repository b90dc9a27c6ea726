/*
 * Supplies the shared factory for SqlInValueList nodes, which builds error nodes from a location
 * or raw text and wraps existing nodes in builders. The factory is created on first read of
 * Factory and cached in a static field.
 */
namespace Miberia.AnsiSql.AST
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    public partial class SqlInValueList
    {
        /// <summary>Gets the node reference.</summary>
        /// <value>The reference.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInValueList, SqlInValueList.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<SqlInValueList, SqlInValueList.Builder>
        {
            protected override SqlInValueList CreateErrorNode(ref LocationInfo location)
            {
                // This constructor flags the node as an error and leaves Lpar, ValueList and Rpar
                // null.
                return new SqlInValueList(ref location);
            }

            protected override SqlInValueList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInValueList(text);
            }

            public override SqlInValueList.Builder CreateBuilder(SqlInValueList node)
            {
                // Passing the node as origin makes Build copy it, replacing only ValueList if
                // changed.
                return new Builder(node);
            }
        }

        /// <summary>The node name.</summary>
        public const string NodeName = "InValueList";
    }
}
