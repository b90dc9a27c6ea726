/*
 * Item name and symbol type pair, with a serializer delegate exported for composition under a
 * fixed key. The serializer builds an empty instance through the private constructor. Deserialize
 * then fills the fields by reading values back in the order Serialize wrote them, name first, then
 * type. Reordering either side alone would cast the wrong value.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.SymbolTable;

public class TypedFieldInfo(string itemName, SqlSymbolType symbolType)
{
    public string ItemName = itemName;
    public SqlSymbolType SymbolType = symbolType;

    private TypedFieldInfo() : this(null, null)
    {
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class CollectionItemSerializer : SerializerDelegate<TypedFieldInfo>
    {
        public override long Key => 172853232874588520;

        protected override TypedFieldInfo CreateObject(SerializerContext ctx)
        {
            return new TypedFieldInfo();
        }

        protected override void Serialize(TypedFieldInfo tuple, SerializerContext ctx)
        {
            ctx.Write(tuple.ItemName);
            ctx.Write(tuple.SymbolType);
        }

        protected override void Deserialize(TypedFieldInfo node, SerializerContext ctx)
        {
            node.ItemName = (string)ctx.Read();
            node.SymbolType = (SqlSymbolType)ctx.Read();
        }
    }
}
