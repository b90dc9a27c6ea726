/*
 * Provides the NodeFactory behind SqlWithOrdinality.Factory. Error nodes come from a source
 * location or from raw atom text, and CreateBuilder wraps an existing node in a Builder whose
 * build copies that node.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    
    public partial class SqlWithOrdinality
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithOrdinality, Builder>
        {
            protected override SqlWithOrdinality CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithOrdinality(ref location);
            }
    
            protected override SqlWithOrdinality CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithOrdinality(text);
            }
            
            public override Builder CreateBuilder(SqlWithOrdinality node)
            {
                return new Builder(node);
            }
        }
    }
}
