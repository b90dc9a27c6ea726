/*
 * Serializes TSqlQueryCapturePolicyOptionList nodes by writing the keyword child and then the
 * DaysHours option, and reads them back in the same order. It is exported as an
 * ISerializerDelegate for MEF composition.
 */
namespace Miberia.Transact.Sql.Ast
{
    using global::Zenletia.Common.Serialization;

    public partial class TSqlQueryCapturePolicyOptionList
    {
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlQueryCapturePolicyOptionList>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlQueryCapturePolicyOptionList node, SerializerContext ctx)
            {
                ctx.Write(node.KeywordEqualNumber);
                node.DaysHours.Serialize(ctx);
            }

            protected override TSqlQueryCapturePolicyOptionList CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node does not pass through
                // MemberValidation.
                return new TSqlQueryCapturePolicyOptionList(
                    (TSqlKeywordEqualNumber)ctx.Read()
                    , global::Zenletia.Common.AST.Option<TSqlRetentionPeriodKeyword>.Read(ctx)
                    , 0);
            }
        }
    }
}
