/*
 * Represents a package as a scope symbol whose kind is fixed to Package. It adds no state beyond
 * the base symbol, so its binary serializer stores only the key, names, package name, origin and
 * library name, in a fixed order.
 */
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using static Snowflake.Common.SymbolTable.Scope;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Snowflake.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclPackageSymbol : SclScopeSymbol, ISclPackageSymbol
{
    protected override RepositoryItemBuilder CreateBuilder()
    {
        return new RepositoryItemBuilder<SclPackageSymbol>(Name);
    }
    /// <summary>
    /// The kind passed to the base is Package, which agrees with the Kind override.
    /// </summary>
    internal SclPackageSymbol(string name, string fullName, string libraryName, string packageName, Origin origin)
        : base(name, fullName, libraryName, packageName, SclSymbolKind.Package, origin)
    {
    }
    /// <summary>
    /// Constructor used for create package symbols defined inside a compilation unit
    /// </summary>
    internal SclPackageSymbol(string name) : base(name) { }
    /// <summary>
    /// Used by the binary serializer's CreateObject, which fills every field afterwards.
    /// </summary>
    private SclPackageSymbol() : base() { }

    public override SclSymbolKind Kind => SclSymbolKind.Package;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    /// <summary>
    /// This class is supposed to serialize to a binary format
    /// But it is not updated and probably won't work
    /// </summary>
    protected class SclPackageSymbolSerializer : ScopeItemSerializer<SclPackageSymbol>
    {
        public override long Key => 637769735613040991L;
        protected override SclPackageSymbol CreateObject(SerializerContext ctx)
        {
            return new SclPackageSymbol();

        }
        protected override void DeserializeScope(SclPackageSymbol node, SerializerContext ctx)
        {
            // Reads fields in exactly the order SerializeScope writes them; changing either side
            // alone misaligns every later field.
            node.Key = ctx.Read<ISymbolKey>()!;
            node.name = ctx.Reader.ReadString();
            node.FullName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
            node.LibraryName = ctx.Reader.ReadString();
        }
        protected override void SerializeScope(SclPackageSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key!);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName!);
            // Null package and library names are written as empty strings and read back as empty,
            // not null.
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
        }
    }
}
