/*
 * Writes TdShowStatement's children as Show, Object, Name and reads them back in that same order.
 * WriteChildren and CreateObject must stay in step, or reading back misaligns the children.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

partial class TdShowStatement
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdShowStatement>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdShowStatement node, SerializerContext ctx)
        {
            ctx.Write(node.Show);
ctx.Write(node.Object);
ctx.Write(node.Name);
        }

        protected override TdShowStatement CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the protected constructor, which assigns the read values
            // without the null check.
            return new TdShowStatement(
                (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
(TdShowObjectKeyword)ctx.Read(),
(Miberia.AnsiSql.AST.SqlName)ctx.Read(),
0
            );
        }
    }
}
