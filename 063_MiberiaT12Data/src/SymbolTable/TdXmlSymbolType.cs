/*
 * Describes an XML column type defined only by its inline size, with TdType.Xml passed to the
 * base. Its serializer writes the packed type value, name and size, and reads them back in that
 * order.
 */
namespace Miberia.T12Data.SymbolTable;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

public class TdXmlSymbolType
    : TdInlineLengthSymbolType
{
    /// <summary>
    /// Only the size varies between instances; the XML type value is fixed by the base call.
    /// </summary>
    public TdXmlSymbolType(
        SqlSymbolTypeSize size)
        : base(TdType.Xml, size)
    {
    }

    private TdXmlSymbolType()
    {
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class TdXmlSymbolTypeSerializer
        : SerializerDelegate<TdXmlSymbolType>
    {
        public override long Key => 637516718535795009;

        protected override TdXmlSymbolType CreateObject(SerializerContext ctx)
            => new();

        protected override void Deserialize(TdXmlSymbolType node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            // The packed read pairs with the (uint) cast and WritePacked in Serialize.
            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = ctx.Read<string>();
            node.Size = ctx.Read<SqlSymbolTypeSize>();
        }

        protected override void Serialize(TdXmlSymbolType node, SerializerContext ctx)
        {
            // Order must match Deserialize: value, name, size.
            ctx.WritePacked((uint) node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.Size);
        }
    }
}
