/*
 * Backs SqlWithinGroup.Factory with a NodeFactory. It makes error nodes from a location or from
 * raw atom text, and it wraps existing nodes in a Builder seeded from their keywords and ORDER BY.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    
    public partial class SqlWithinGroup
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithinGroup, Builder>
        {
            protected override SqlWithinGroup CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithinGroup(ref location);
            }
    
            protected override SqlWithinGroup CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithinGroup(text);
            }
            
            public override Builder CreateBuilder(SqlWithinGroup node)
            {
                return new Builder(node);
            }
        }
    }
}
