/*
 * Marks a name that could not be resolved: a scope symbol whose kind is always Invalid. It carries
 * only identity data, namely key, names, library, package and origin. Its binary serializer writes
 * and reads just those fields in one order, and IsConcreteFromGeneric stays false.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using static Snowflake.Common.SymbolTable.Scope;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclUnresolvedSymbol : SclScopeSymbol, ISclUnresolvedSymbol
{
#region Overrides

    protected override RepositoryItemBuilder CreateBuilder()
    {
        return new RepositoryItemBuilder<SclUnresolvedSymbol>(Name);
    }
#endregion

#region Serialization

    [ExcludeFromCodeCoverageAttribute][Export(typeof(ISerializerDelegate))]
    protected class SclUnresolvedSymbolSerializer : ScopeItemSerializer<SclUnresolvedSymbol>
    {
        public override long Key => 637811466210292985;

        protected override SclUnresolvedSymbol CreateObject(SerializerContext ctx)
            => new SclUnresolvedSymbol();

        /// <summary>
        /// Only identity fields are written. A null library or package name comes back as an empty
        /// string.
        /// </summary>
        protected override void SerializeScope(SclUnresolvedSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
        }

        protected override void DeserializeScope(SclUnresolvedSymbol node, SerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.name = ctx.Reader.ReadString()!;
            node.FullName = ctx.Reader.ReadString()!;
            node.LibraryName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
        }
    }
#endregion

    /// <summary>
    /// The kind is fixed to Invalid in the base call; callers cannot choose it.
    /// </summary>
    public SclUnresolvedSymbol(string name, string fullName, string libraryName,
        string packageName, Origin origin) :
        base(name, fullName, libraryName, packageName, 
            SclSymbolKind.Invalid, origin)
    {
    }

    internal SclUnresolvedSymbol(string name) : base(name)
    {
    }

    private SclUnresolvedSymbol() : base()
    {
    }
    /// <summary>
    /// Get-only, with no initializer or assignment, so it is always false.
    /// </summary>
    public bool IsConcreteFromGeneric { get; }
}
