/*
 * Supplies the NodeFactory behind SqlWithOrWithoutData.Factory. It creates error nodes either from
 * a source location or from raw atom text, and it opens a Builder over an existing node so its NO
 * flag can be edited.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    
    public partial class SqlWithOrWithoutData
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithOrWithoutData, Builder>
        {
            protected override SqlWithOrWithoutData CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithOrWithoutData(ref location);
            }
    
            protected override SqlWithOrWithoutData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithOrWithoutData(text);
            }
            
            public override Builder CreateBuilder(SqlWithOrWithoutData node)
            {
                return new Builder(node);
            }
        }
    }
}
