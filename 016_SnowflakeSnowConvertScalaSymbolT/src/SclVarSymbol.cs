using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System.Text.Json;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System;
using System.Linq;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// A variable symbol. It works like the value symbol but guards against self-referencing types
/// while making them concrete.
/// </summary>
public class SclVarSymbol : SclSymbol, ISclVarSymbol
{
    protected override RepositoryItemBuilder CreateBuilder() => new RepositoryItemBuilder<SclVarSymbol>(Name);

    public SclVarSymbol(
        string name,
        string fullName,
        string libraryName,
        string packageName,
        Origin origin,
        ISclTypeSymbol type,
        SclScopeKind scopeKind,
        AccessModifier accessModifier)
        : base(name, fullName, libraryName, packageName, origin)
    {
        // A null type gives a null TypeFullName, which is not written to JSON.
        TypeFullName = type?.FullName;
        ScopeKind = scopeKind;
        AccessModifier = accessModifier;
    }

    internal SclVarSymbol() { }

    /// <inheritdoc/>
    public override SclSymbolKind Kind => SclSymbolKind.Var;

    /// <inheritdoc/>
    public SclScopeKind ScopeKind { get; private set; }

    /// <inheritdoc/>
    public AccessModifier AccessModifier { get; private set; }

    /// <summary>
    /// Gets the full name of the type that defines this value.  The returned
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
        var type = ResolveType(symbolResolver);
        // If the type is already in the parent chain, it refers back to itself. Returning here
        // stops endless recursion. If the type is null, nothing matches, because Equals is called
        // on each parent.
        if (parents.Any(a => a.Equals(type)))
        {
            return this;
        }

        var newParents = new List<ISclTypeSymbol>(parents) { type };
        var concreteType = type?.CreateConcreteSymbol(concreteInfo, symbolResolver, newParents) as ISclTypeSymbol;
        // The same instance coming back means there was nothing to replace, so this symbol is
        // reused.
        if (concreteType == type)
        {
            return this;
        }

        return new SclVarSymbol(
            Name,
            ScopeHelper.ReplaceGenericName(FullName, concreteInfo, concreteInfo.Count),
            LibraryName,
            PackageName,
            Origin,
            concreteType,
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

        // Default values are left out of the JSON; on load, a missing property keeps the default.
        if (ScopeKind != SclScopeKind.Nested)
        {
            writer.WriteString("ScopeKind", ScopeKind.ToString());
        }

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
    protected class SclVarSymbolSerializer : SerializerDelegate<SclVarSymbol>
    {
        /// <summary>
        /// This binary type key must stay the same, or saved data can no longer be matched to this
        /// class.
        /// </summary>
        public override long Key => 637769736671448090;

        protected override SclVarSymbol CreateObject(SerializerContext ctx)
        {
            return new SclVarSymbol();
        }

        /// <summary>
        /// The read order must match Serialize field for field; the binary stream has no names.
        /// </summary>
        protected override void Deserialize(SclVarSymbol node, SerializerContext ctx)
        {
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

        protected override void Serialize(SclVarSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName);
            // A null string is written as empty, so it loads back as an empty string, not null.
            ctx.Writer.Write(node.TypeFullName ?? string.Empty);
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write((byte)node.ScopeKind);
            ctx.Writer.Write((byte)node.AccessModifier);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
        }
    }
}
