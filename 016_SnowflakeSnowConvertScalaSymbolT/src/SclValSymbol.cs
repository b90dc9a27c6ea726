using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System;
using System.Text.Json;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// A named value symbol that stores its type by full name, not by reference, so it can be saved and
/// loaded without the type object and looked up again through a resolver.
/// </summary>
public class SclValSymbol : SclSymbol, ISclValSymbol
{
    protected override RepositoryItemBuilder CreateBuilder() => new RepositoryItemBuilder<SclValSymbol>(Name);

    public SclValSymbol(
        string name,
        string fullName,
        string libraryName,
        string packageName,
        Origin origin,
        string typeFullName,
        SclScopeKind scopeKind,
        AccessModifier accessModifier)
        : base(name, fullName, libraryName, packageName, origin)
    {
        TypeFullName = typeFullName;
        ScopeKind = scopeKind;
        AccessModifier = accessModifier;
    }

    internal SclValSymbol() { }

    /// <inheritdoc/>
    public override SclSymbolKind Kind => SclSymbolKind.Val;

    /// <inheritdoc/>
    public SclScopeKind ScopeKind { get; private set; }

    /// <inheritdoc/>
    public AccessModifier AccessModifier { get; private set; }

    /// <summary>
    /// Gets the full name of the type that defines this value. The returned
    /// type is guaranteed to be a concrete type. This means that it doesn't
    /// have any generic types that have not been replaced.
    /// For example, <c>System.Collections.Generic.IList[?System.String]</c>
    /// is a valid concrete type, but
    /// <c>System.Collections.Generic.List[?System.String]</c> is not since
    /// it doesn't contain an implementation for the generic type <c>?T</c>.
    /// When a generic type is found, the method
    /// <see cref="CreateConcreteSymbol"/> gets invoked with the information
    /// that it is needed to create the concrete types (this method is the
    /// responsible of converting nested generic types or custom generic types).
    /// It is responsibility of the user of this class to invoke that method
    /// to get the expected results.
    /// E.g. a target function can be <c>fn[T] (elem: T) => Unit</c> and the actual function
    /// used to invoke this is <c>fn("str")</c>, this means that it is needed to concretize
    /// all the symbols in the functions to get the type. Let's assume that
    /// <c>fn</c> was defined as:
    /// <code>
    /// <![CDATA[def fn[T] (elem: T) => Unit = {}]]>
    /// </code>
    /// The symbol <c>fn</c> is concretized to
    /// <c>System.ANON_STATIC_CLASS?T as + "(elem : ?T) => Unit"</c> with the information
    /// about concretization of <c>?T</c> to be <c>String</c> this gets concretized to
    /// <c>System.ANON_STATIC_CLASS?T as + "(elem : System.String) => Unit"</c> that is then
    /// parsed as a literal type and then used to deduce the data type for the val.
    ///
    /// For re-using the concretization result, it is expected that each concretized type is
    /// also saved in the results so they can be used by other symbols that also need
    /// to be concretized.
    /// </summary>
    public string TypeFullName { get; set; }

    /// <inheritdoc/>
    public override ISclSymbol CreateConcreteSymbol(
        IDictionary<string, ISclTypeSymbol> concreteInfo,
        ISclSymbolResolver symbolResolver,
        IList<ISclTypeSymbol> parents)
    {
        // A name the resolver cannot find, or that is not a type, gives null here; the
        // null-conditional calls below then leave concreteType null as well.
        var originalType = symbolResolver.GetSymbolFromFullName(TypeFullName) as ISclTypeSymbol;
        // The original type is added to the chain handed down, so nested concretization can tell
        // which types are already being processed.
        var newParents = new List<ISclTypeSymbol>(parents) { originalType };
        var concreteType = originalType?.CreateConcreteSymbol(concreteInfo, symbolResolver, newParents) as ISclTypeSymbol;
        // Reference comparison: when the type gives back the same instance, nothing generic was
        // replaced and this symbol is reused instead of copied. When both are null, this is
        // returned too.
        if (concreteType == originalType)
        {
            return this;
        }

        // The full name has its generic names replaced using concreteInfo, so the copy has its own
        // identity; a null concrete type leaves TypeFullName null.
        return new SclValSymbol(Name,
            ScopeHelper.ReplaceGenericNameForFullMemberName(FullName, concreteInfo),
            LibraryName,
            PackageName,
            Origin,
            concreteType?.FullName,
            ScopeKind,
            AccessModifier);
    }

    /// <inheritdoc/>
    public ISclTypeSymbol ResolveType(ISclSymbolResolver resolver)
    {
        return resolver.GetSymbolFromFullName(TypeFullName) as ISclTypeSymbol;
    }
    /// <inheritdoc/>
    public void SetType(ISclTypeSymbol type)
    {
        TypeFullName = type.FullName;
    }

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        base.SerializeExtendedJsonProperties(ref writer, ctx);

        // Block is the default scope kind and is left out of the JSON; a reader that sees no
        // ScopeKind keeps the property's default, so this only round-trips if Block is that
        // default.
        if (ScopeKind != SclScopeKind.Nested)
        {
            writer.WriteString("ScopeKind", ScopeKind.ToString());
        }

        // None is left out for the same reason, so the JSON stays small for the common case.
        if (AccessModifier != AccessModifier.None)
        {
            writer.WriteString("AccessModifier", AccessModifier.ToString());
        }

        if (!string.IsNullOrWhiteSpace(TypeFullName))
        {
            writer.WriteString("TypeFullName", TypeFullName);
        }
    }

    protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        // Each branch reads the property name and then moves onto its value; names not matched
        // here fall through to the base class, which throws on unknown names.
        if (reader.ValueTextEquals("ScopeKind") && reader.Read())
        {
            ScopeKind = Enum.Parse<SclScopeKind>(reader.GetString());
        }
        else if (reader.ValueTextEquals("AccessModifier") && reader.Read())
        {
            AccessModifier = Enum.Parse<AccessModifier>(reader.GetString());
        }
        else if (reader.ValueTextEquals("TypeFullName") && reader.Read())
        {
            TypeFullName = reader.GetString();
        }
        else
        {
            base.DeserializeExtendedJsonProperty(ref reader, ctx);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SclValSymbolSerializer : SerializerDelegate<SclValSymbol>
    {
        /// <summary>
        /// This key identifies the type in the binary format. Changing it makes data written
        /// earlier impossible to read.
        /// </summary>
        public override long Key => 637769736575559924;

        protected override SclValSymbol CreateObject(SerializerContext ctx)
        {
            return new SclValSymbol();
        }

        protected override void Deserialize(SclValSymbol node, SerializerContext ctx)
        {
            // Fields must be read in exactly the order Serialize writes them; the stream has no
            // field names, so any change of order shifts every later value.
            node.Key = (ISymbolKey)ctx.Read();
            node.name = ctx.Reader.ReadString();
            node.FullName = ctx.Reader.ReadString();
            node.TypeFullName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
            node.ScopeKind = (SclScopeKind)ctx.Reader.ReadByte();
            node.AccessModifier = (AccessModifier)ctx.Reader.ReadByte();
            node.LibraryName = ctx.Reader.ReadString();
        }

        protected override void Serialize(SclValSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName);
            // Null strings are written as empty, so a round trip turns a null TypeFullName,
            // PackageName or LibraryName into an empty string.
            ctx.Writer.Write(node.TypeFullName ?? string.Empty);
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            // Enums are stored as one byte each, so these enums must keep values in 0..255 or the
            // cast will truncate them.
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write((byte)node.ScopeKind);
            ctx.Writer.Write((byte)node.AccessModifier);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
        }
    }

}
