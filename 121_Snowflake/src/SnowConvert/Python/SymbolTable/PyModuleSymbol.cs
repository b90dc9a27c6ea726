/*
 * Models a Python module as a scope symbol that is also a type symbol and is never generic. Its
 * JSON reading accepts only a "Symbols" property, whose array is read and registered under this
 * module in the given repository; any other property throws. Its binary serializer stores the key,
 * full name, package name and origin byte through the scope serializer's hooks and reads them back
 * in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public class PyModuleSymbol : PyScopeSymbol, IPyTypeSymbol
{
    public PyModuleSymbol(string name, string fullName, string packageName, Repository repository, Enums.Origin origin)
        : base(name, fullName, packageName, repository, origin)
    {
    }

    public PyModuleSymbol(Repository repository) : base(repository)
    {
    }

    public PyModuleSymbol()
    {
    }

    /// <summary>
    /// Unlike the other constructors, this one sets Key here, building it from the scope name
    /// through the key factory.
    /// </summary>
    internal PyModuleSymbol(string scopeName, Repository repository) : base(scopeName, repository)
    {
        Key = PySymbolKeyFactory.CreateKey(scopeName);
    }

    public override PySymbolKind Kind => PySymbolKind.Module;
    public bool IsGeneric => false;

    protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, Enums.Origin defaultOrigin, Repository repository)
    {
        // Child symbols are loaded only through this property and are registered as they are read.
        if (reader.ValueTextEquals("Symbols"))
        {
            PythonSymbolJsonHelper.ReadAndRegisterSymbolArray(ref reader, this, defaultOrigin, repository);
        }
        else
        {
            throw new InvalidOperationException("Unexpected property when reading symbol table from JSON: " + reader.GetString());
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PyModuleSymbolSerializer : ScopeItemSerializer<PyModuleSymbol>
    {
        public  override long Key => 637860784880025196L;
        protected override PyModuleSymbol CreateObject(SerializerContext ctx)
        {
            return new PyModuleSymbol();
        }

        /// <summary>
        /// Only the key, full name, package name and origin are handled here, in the same order
        /// SerializeScope writes them; the name is not part of this pair.
        /// </summary>
        protected override void DeserializeScope(PyModuleSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<Snowflake.Common.SymbolTable.Interfaces.ISymbolKey>();
            node.FullName = ctx.Read<string>();
            node.PackageName = ctx.Read<string>();
            node.Origin = (Enums.Origin)ctx.Reader.ReadByte();
        }

        protected override void SerializeScope(PyModuleSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.FullName);
            // A null package name is stored as an empty string.
            ctx.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
        }
    }
}
