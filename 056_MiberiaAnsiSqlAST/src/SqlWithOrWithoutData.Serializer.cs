/*
 * Serializer delegate exported under ISerializerDelegate and keyed by the node's uniqueKey. It
 * writes With, then the optional No, then Data, and reads them back in that same order to rebuild
 * the node.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    
    public partial class SqlWithOrWithoutData
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithOrWithoutData>
        {
            public override long Key
            { 
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(SqlWithOrWithoutData node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                node.No.Serialize(ctx);
                ctx.Write(node.Data);
            }
    
            protected override SqlWithOrWithoutData CreateObject(SerializerContext ctx)
            {
                // The reads must match the order used in WriteChildren. The trailing 0 selects the
                // constructor that assigns fields without MemberValidation, so deserialized
                // members are not null-checked.
                return new SqlWithOrWithoutData(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
    }
}
