/*
 * Describes a function parameter with a parameter kind and a type full name, defaulting to a
 * Single parameter of type "any". JSON output always includes the type name but writes the kind
 * only when it is not Single, so a missing kind stands for Single. The binary serializer writes
 * the key, name, full name, package name, origin, kind and type name in a fixed order, and
 * Deserialize reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public class PyParameterSymbol : PySymbol,IPySymbolWithType
{
    /// <summary>
    /// If the last two arguments are left out, the parameter gets kind Single and type "any".
    /// </summary>
    public PyParameterSymbol(
        string name,
        string fullName,
        string packageName,
        Enums.Origin origin,
        PyParameterKind parameterKind = PyParameterKind.Single,
        string typeFullName= "any"
    ) : base(name, fullName, packageName, origin)
    {
        this.ParameterKind = parameterKind;
        this.TypeFullName = typeFullName;
    }

    internal PyParameterSymbol()
    {
    }

    public override PySymbolKind Kind => PySymbolKind.Parameter;

    public PyParameterKind ParameterKind { get; set; }
    public string TypeFullName { get; set; }

    #region Serialization

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer)
    {
        writer.WriteString("TypeFullName", this.TypeFullName);
        
        // Only non-Single kinds are written, so a JSON reader has to treat a missing kind as
        // Single.
        if (ParameterKind != PyParameterKind.Single)
        {
            writer.WriteString("ParameterKind",this.ParameterKind.ToString());
        }
    }

    protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader)
    {
        if (reader.ValueTextEquals("TypeFullName"))
        {
            reader.Skip();
            this.TypeFullName = reader.GetString();
        }
        else if (reader.ValueTextEquals("ParameterKind"))
        {
            reader.Skip();
            // Enum.Parse throws on a name that is not a PyParameterKind member; it accepts the
            // ToString form the writer produces.
            this.ParameterKind = Enum.Parse<PyParameterKind>(reader.GetString());
        }
        else
        {
            throw new InvalidOperationException("Unexpected property: " + reader.GetString());
        }
    }

    #endregion

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PyParameterSymbolSerializer : SerializerDelegate<PyParameterSymbol>
    {
        public override long Key => 637850223618696719L;
        protected override PyParameterSymbol CreateObject(SerializerContext ctx)
        {
            return new PyParameterSymbol();
        }

        protected override void Deserialize(PyParameterSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<Snowflake.Common.SymbolTable.Interfaces.ISymbolKey>();
            node.name = ctx.Read<string>();
            node.FullName = ctx.Read<string>();
            node.PackageName = ctx.Read<string>();
            node.Origin = (Enums.Origin)ctx.Reader.ReadByte();
            // Origin and kind each take one byte, so an enum value only survives a round trip if
            // it fits in a byte.
            node.ParameterKind = (PyParameterKind)ctx.Reader.ReadByte();
            node.TypeFullName = ctx.Read<string>();
        }

        /// <summary>
        /// Field order has to stay in step with Deserialize above, because fields are read back
        /// purely by position.
        /// </summary>
        protected override void Serialize(PyParameterSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.FullName);
            // A null package name is written as an empty string.
            ctx.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write((byte)node.ParameterKind);
            ctx.Write(node.TypeFullName);
        }
    }
}
