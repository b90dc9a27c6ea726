/*
 * Serializer delegate for WITH ORDINALITY, exported under ISerializerDelegate and keyed by the
 * node's uniqueKey. It writes the With keyword and then the Ordinality keyword, and reads them
 * back in the same order.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    
    public partial class SqlWithOrdinality
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithOrdinality>
        {
            public override long Key
            { 
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(SqlWithOrdinality node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Ordinality);
            }
    
            protected override SqlWithOrdinality CreateObject(SerializerContext ctx)
            {
                // Each read is cast back to SqlKeyword, and 0 selects the unvalidated constructor,
                // so the read order must match WriteChildren.
                return new SqlWithOrdinality(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
    }
}
