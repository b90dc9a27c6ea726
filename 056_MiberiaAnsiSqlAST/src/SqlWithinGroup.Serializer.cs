/*
 * Serializer delegate for WITHIN GROUP nodes, exported under ISerializerDelegate and keyed by
 * uniqueKey. It writes the two optional keywords through their own Serialize, then the left
 * parenthesis, the ORDER BY and the right parenthesis. CreateObject reads them back in the same
 * five-step order.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using System.Linq;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    
    public partial class SqlWithinGroup
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithinGroup>
        {
            public override long Key
            { 
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(SqlWithinGroup node, SerializerContext ctx)
            {
                node.Within.Serialize(ctx);
                node.Group.Serialize(ctx);
                ctx.Write(node.Lpar);
                ctx.Write(node.OrderBy);
                ctx.Write(node.Rpar);
            }
    
            protected override SqlWithinGroup CreateObject(SerializerContext ctx)
            {
                // The options are read with Option<SqlKeyword>.Read to mirror how Serialize wrote
                // them. The final 0 selects the constructor that skips the null checks.
                return new SqlWithinGroup(
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    (SqlOrderBy)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }
    }
}
