/*
 * Represents an imported name in the Python symbol table, adding to the base symbol data a list of
 * source full names the import refers to. It has two persistence paths. The JSON path writes the
 * list only when it is non-empty and reads it back by property name. The binary serializer
 * delegate writes the fields in a fixed order and reads them back in that same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public class PyImportedSymbol : PySymbol
{
    public PyImportedSymbol(
        string name,
        string fullName,
        string packageName,
        Enums.Origin origin,
        string[] sourceFullNames):base(name,fullName,packageName,origin)
    {
        // Copies the array into a new list, so later edits to the list leave the caller's array
        // untouched.
        this.SourceFullNames =  new List<string>(sourceFullNames);
    }

    public PyImportedSymbol()
    {
        // Starts with an empty list so Count checks and serialization work on objects created for
        // deserialization.
        this.SourceFullNames = new List<string>();
    }

    public IList<string> SourceFullNames { get; set; }
    
    public override PySymbolKind Kind => PySymbolKind.Imported;
    
    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer)
    {
        // An empty list is omitted from the JSON output entirely.
        if (this.SourceFullNames.Count > 0)
        {
            writer.WritePropertyName("SourceFullNames");
            JsonSerializationHelpers.WriteStringArray(ref writer,this.SourceFullNames);
        }
    }

    protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader)
    {
        if (reader.ValueTextEquals("SourceFullNames"))
        {
            this.SourceFullNames = JsonSerializationHelpers.ReadJsonArrayStringCollection(ref reader,false);
        }
        else
        {
            // Any other extended property name makes the read fail instead of being skipped.
            throw new InvalidOperationException("Unexpected property: " + reader.GetString());
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PyImportedSymbolSerializer : SerializerDelegate<PyImportedSymbol>
    {
        public override long Key => 637860784679241147L;
        protected override PyImportedSymbol CreateObject(SerializerContext ctx)
        {
            return new PyImportedSymbol();
        }

        protected override void Deserialize(PyImportedSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<Snowflake.Common.SymbolTable.Interfaces.ISymbolKey>();
            node.name = ctx.Read<string>();
            node.FullName = ctx.Read<string>();
            node.PackageName = ctx.Read<string>();
            // Origin is stored as a single byte, matching the byte cast in Serialize.
            node.Origin = (Enums.Origin)ctx.Reader.ReadByte();
            node.SourceFullNames = ctx.ReadCollection(
                n => new List<string>(n), 
                (n, collection, context) =>
                {
                    collection.Add(context.Read<string>());
                });
        }

        /// <summary>
        /// The write order has to match Deserialize: key, name, full name, package name, origin
        /// byte, then the source list.
        /// </summary>
        protected override void Serialize(PyImportedSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.FullName);
            // A null package name is written as an empty string.
            ctx.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Write(node.SourceFullNames, (n, context) => context.Write(n));
        }
    }
}
