/*
 * Serializes TSqlQueryStoreClear nodes as the Clear keyword followed by the All option, and is
 * exported as an ISerializerDelegate through MEF.
 */
namespace Miberia.Transact.Sql.Ast
{
    using global::Zenletia.Common.Serialization;

    public partial class TSqlQueryStoreClear
    {
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlQueryStoreClear>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlQueryStoreClear node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.Clear);
                node.All.Serialize(ctx);
            }

            protected override TSqlQueryStoreClear CreateObject(SerializerContext ctx)
            {
                // The int argument picks the constructor that skips the null check on Clear.
                return new TSqlQueryStoreClear(
                    (TSqlKeyword)ctx.Read()
                    , global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx)
                    , 0);
            }
        }
    }
}
