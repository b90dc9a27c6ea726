/*
 * Represents a type parameter as a plain symbol that also counts as a type symbol and is never
 * generic. It adds no state, so its binary serializer stores only the base fields: key, name, full
 * name, package name and origin byte, written and read in the same order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public class PyTypeParameterSymbol : PySymbol, IPyTypeSymbol
{
    public PyTypeParameterSymbol(
        string name,
        string fullName,
        string packageName,
        Enums.Origin origin
        )
        : base(name, fullName, packageName, origin)
    {
      
    }

    /// <summary>
    /// The serializer's CreateObject uses this constructor, and Deserialize then fills in every
    /// field.
    /// </summary>
    internal PyTypeParameterSymbol()
    {
    }

    public override PySymbolKind Kind => PySymbolKind.TypeParameter;
    public bool IsGeneric => false;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PyTypeParameterSymbolSerializer : SerializerDelegate<PyTypeParameterSymbol>
    {
        public override long Key => 637935241234879557L;
        protected override PyTypeParameterSymbol CreateObject(SerializerContext ctx)
        {
            return new PyTypeParameterSymbol();
        }

        protected override void Deserialize(PyTypeParameterSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<Snowflake.Common.SymbolTable.Interfaces.ISymbolKey>();
            node.name = ctx.Read<string>();
            node.FullName = ctx.Read<string>();
            node.PackageName = ctx.Read<string>();
            node.Origin = (Enums.Origin)ctx.Reader.ReadByte();
        }

        /// <summary>
        /// Field order has to stay in step with Deserialize, and a null package name is written as
        /// an empty string.
        /// </summary>
        protected override void Serialize(PyTypeParameterSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.FullName);
            ctx.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
        }
    }
}
