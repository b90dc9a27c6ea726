/*
 * Describes an ST_Geometry column type that carries only an inline size, with TdType.STGeometry
 * passed to the base. Its serializer stores the type value, name and size.
 */
namespace Miberia.T12Data.SymbolTable;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

public class TdStGeometrySymbolType
    : TdInlineLengthSymbolType
{
    /// <summary>
    /// Only the size varies; the type identity is fixed by the base call.
    /// </summary>
    public TdStGeometrySymbolType(
        SqlSymbolTypeSize size)
        : base(TdType.STGeometry, size)
    {

    }

    private TdStGeometrySymbolType()
    {
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class StGeometrySymbolTypeSerializer
        : SerializerDelegate<TdStGeometrySymbolType>
    {
        public override long Key => 637516718875956391;

        protected override TdStGeometrySymbolType CreateObject(SerializerContext ctx)
            => new();

        protected override void Deserialize(TdStGeometrySymbolType node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            // The value comes back through Read<SqlType> and not ReadPacked, so it pairs with the
            // plain int Write in Serialize.
            node.Value = ctx.Read<SqlType>();
            node.Name = ctx.Read<string>();
            node.Size = ctx.Read<SqlSymbolTypeSize>();
        }

        protected override void Serialize(TdStGeometrySymbolType node, SerializerContext ctx)
        {
            // The value is cast to int and written with plain Write, unlike the packed form the
            // other type serializers here use; Deserialize reads it with Read<SqlType>.
            ctx.Write((int) node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.Size);
        }
    }
}
