/*
 * Represents a Python variable with a type full name and a variable kind. JSON output always
 * writes both as strings, with the kind written as its enum name. JSON reading accepts only those
 * two extended properties and throws on anything else. The binary serializer writes the key, name,
 * full name, package name, origin byte, type name and kind byte in a fixed order, and Deserialize
 * reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public class PyVariableSymbol : PySymbol,IPySymbolWithType
{
    public PyVariableSymbol(
        string name, 
        string fullName,
        string packageName,
        Enums.Origin origin,
        string typeFullName,
        PyVariableKind variableKind
    ):base(name,fullName,packageName,origin)
    {
        this.TypeFullName = typeFullName;
        this.VariableKind = variableKind;
    }
  
    /// <summary>
    /// The serializer uses this constructor and fills in every field after creation.
    /// </summary>
    internal PyVariableSymbol()
    {
    }

    public string TypeFullName { get; set; }

    public PyVariableKind VariableKind { get; set; }

    public override PySymbolKind Kind => PySymbolKind.Variable;

    #region Serialization

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer)
    {
        writer.WriteString("TypeFullName", this.TypeFullName);
        // The kind is written as its enum name, which the JSON reader turns back into a value with
        // Enum.Parse.
        writer.WriteString("VariableKind", this.VariableKind.ToString());
    }

    protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader)
    {
        if (reader.ValueTextEquals("TypeFullName"))
        {
            reader.Skip();
            this.TypeFullName = reader.GetString();
        }
        else if (reader.ValueTextEquals("VariableKind"))
        {
            reader.Skip();
            // Enum.Parse throws ArgumentException for a name that is not a PyVariableKind member.
            this.VariableKind = Enum.Parse<PyVariableKind>(reader.GetString());
        }
        else
        {
            // An unknown extended property stops the read instead of being ignored.
            throw new InvalidOperationException(
                "Unexpected property when reading Variable symbol from JSON: " + reader.GetString());
        }
    }

    #endregion

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PyVariableSymbolSerializer : SerializerDelegate<PyVariableSymbol>
    {
        public override long Key => 637849420141536032L;
        protected override PyVariableSymbol CreateObject(SerializerContext ctx)
        {
            return new PyVariableSymbol();
        }

        protected override void Deserialize(PyVariableSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<Snowflake.Common.SymbolTable.Interfaces.ISymbolKey>();
            node.name = ctx.Read<string>();
            node.FullName = ctx.Read<string>();
            node.PackageName = ctx.Read<string>();
            node.Origin = (Enums.Origin)ctx.Reader.ReadByte();
            // Here the type name comes before the kind byte, the reverse of PyParameterSymbol's
            // layout; Serialize below writes them in the same order.
            node.TypeFullName = ctx.Read<string>();
            node.VariableKind = (PyVariableKind)ctx.Reader.ReadByte();
        }

        protected override void Serialize(PyVariableSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.FullName);
            // A null package name is written as an empty string.
            ctx.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Write(node.TypeFullName);
            ctx.Writer.Write((byte)node.VariableKind);
        }
    }
}
