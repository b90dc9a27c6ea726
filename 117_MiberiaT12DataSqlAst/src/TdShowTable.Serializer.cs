/*
 * Writes the five TdShowTable children and reads them back in the same order: Show, InXml,
 * Temporary, Table, Name. The two options go through Option's own Serialize and Read rather than
 * ctx.Write and ctx.Read.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

partial class TdShowTable
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdShowTable>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdShowTable node, SerializerContext ctx)
        {
            ctx.Write(node.Show);
node.InXml.Serialize(ctx);
node.Temporary.Serialize(ctx);
ctx.Write(node.Table);
ctx.Write(node.Name);
        }

        protected override TdShowTable CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the protected constructor, which stores the read values
            // without null validation.
            return new TdShowTable(
                (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
     Zenletia.Common.AST.Option<TdInXmlOption>.Read(ctx),
     Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
(Miberia.AnsiSql.AST.SqlName)ctx.Read(),
0
            );
        }
    }
}
