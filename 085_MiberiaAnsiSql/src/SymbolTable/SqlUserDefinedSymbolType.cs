/*
 * Represents a reference to a user-defined SQL type by its name, with SqlType.UserDefined as the
 * value. The name serves both as the display name and as CustomType. The base constructor leaves
 * the size undefined, so the text form is just the name. The nested delegate writes the value,
 * name and custom type, and reads them in that order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlUserDefinedSymbolType : SqlSymbolType
{
    /// <summary>
    /// Example: "address_t" becomes both Name and CustomType and prints as "address_t".
    /// </summary>
    public SqlUserDefinedSymbolType(string customType)
            : base(SqlType.UserDefined, customType)
    {
        CustomType = customType;
    }

    private SqlUserDefinedSymbolType()
    {
    }

    public string CustomType { get; private set; }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlUserDefinedSymbolTypeSerializer : SerializerDelegate<SqlUserDefinedSymbolType>
    {
        public override long Key => 637_559_235_197_905_103;

        protected override SqlUserDefinedSymbolType CreateObject(SerializerContext ctx) => new ();

        protected override void Deserialize(SqlUserDefinedSymbolType node , SerializerContext ctx)
        {
            base.Deserialize(node , ctx);

            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = (string)ctx.Read();
            node.CustomType = (string)ctx.Read();
        }

        protected override void Serialize(SqlUserDefinedSymbolType node , SerializerContext ctx)
        {
            ctx.WritePacked((uint)node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.CustomType);
        }
    }
}
