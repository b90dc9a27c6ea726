/*
 * Represents a Scala type alias: a type symbol that points at another type through a
 * repository-resolved SclSymbolRef and also keeps that target's full name as text. The setter
 * refuses to let an alias target itself. Binary serialization goes through the scope serializer in
 * a fixed field order. JSON serialization writes the target's id when that target is already
 * written; otherwise it registers a back-patch, which ApplyTypeAliasReferenceBackpatch later
 * completes through SetType. ResolveType only returns the stored target and never looks anything
 * up.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using System;
using Zenletia.Common.Store;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.Text.Json;
using static Snowflake.Common.SymbolTable.Scope;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclTypeAliasSymbol : SclTypeSymbol, ISclTypeAliasSymbol
{
#region Serialization

    [ExcludeFromCodeCoverageAttribute][Export(typeof(ISerializerDelegate))]
    protected class SclTypeAliasSymbolSerializer : ScopeItemSerializer<SclTypeAliasSymbol>
    {
        public override long Key => 637763847762447865;

        protected override SclTypeAliasSymbol CreateObject(SerializerContext ctx)
            => new SclTypeAliasSymbol();

        /// <summary>
        /// Reads must keep the order of SerializeScope: key, names, the three byte-encoded enums,
        /// then TypeFullName and the reference.
        /// </summary>
        protected override void DeserializeScope(SclTypeAliasSymbol node, SerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.name = ctx.Reader.ReadString()!;
            node.FullName = ctx.Reader.ReadString()!;
            node.LibraryName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
            node.ScopeKind = (SclScopeKind)ctx.Reader.ReadByte();
            node.AccessModifier = (AccessModifier) ctx.Reader.ReadByte();
            // TypeFullName goes through ctx.Read/ctx.Write, not through the raw reader and writer,
            // so unlike the name strings a null value is passed to ctx.Write as null.
            node.TypeFullName = (string?)ctx.Read();
            node.typeRef = (SclSymbolRef?)ctx.Read();
        }

        protected override void SerializeScope(SclTypeAliasSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write((byte)node.ScopeKind);
            ctx.Writer.Write((byte)node.AccessModifier);
            ctx.Write(node.TypeFullName);
            ctx.Write(node.typeRef);
        }
    }
#endregion

    protected override RepositoryItemBuilder CreateBuilder()
    {
        return new RepositoryItemBuilder<SclTypeAliasSymbol>(Name);
    }

    public SclTypeAliasSymbol(string name, string fullName,
        string libraryName, string packageName, Origin origin,
        ISclTypeSymbol type, SclScopeKind scopeKind = SclScopeKind.Top,
        AccessModifier modifier = AccessModifier.Public) :
        base(name, fullName, libraryName, packageName, origin, scopeKind, modifier)
    {
        // A null type leaves typeRef and TypeFullName unset. Passing this alias itself throws
        // InvalidOperationException.
        Type = type;
    }

    private SclTypeAliasSymbol() : base()
    {
    }

    internal SclTypeAliasSymbol(string name) : base(name)
    {
    }

    /// <summary>
    /// Declared with new, so it hides the base Kind. Code that holds this object as a base-typed
    /// reference still sees the base value.
    /// </summary>
    public new SclSymbolKind Kind => SclSymbolKind.Type;

    public string? TypeFullName { get; set; }

    private ISclTypeSymbol? Type
    {
        get
        {
            return typeRef?.GetItem(Repository) as ISclTypeSymbol;
        }
        set
        {
            if (value != null)
            {
                // Compares references, so the only case rejected is this alias being its own
                // target.
                if (this == value)
                {
                    throw new InvalidOperationException("A type alias cannot reference itself");
                }

                typeRef = new SclSymbolRef(value);
                TypeFullName = value.FullName;
            }
        }
    }

    private SclSymbolRef? typeRef;

    private const string ReferenceTypeJsonPropertyName = "ReferencedType";

    /// <summary>
    /// The resolver parameter is not used. The result is simply the stored target, or null when
    /// none is set or the item is not a type symbol.
    /// </summary>
    public ISclTypeSymbol? ResolveType(ISclSymbolResolver resolver)
    {
        return Type;
    }

    public void SetType(ISclTypeSymbol type)
    {
        Type = type;
    }

    /// <summary>
    /// Completes a TypeAliasReferencedType back-patch once both the alias and its target exist in
    /// the deserialization context.
    /// </summary>
    internal static void ApplyTypeAliasReferenceBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        var source = (SclTypeAliasSymbol)ctx.GetObjectFromIndex(sourceId);
        var referencedType = (ISclTypeSymbol)ctx.GetObjectFromIndex(objId, true);
        source.SetType(referencedType);
    }

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        base.SerializeExtendedJsonProperties(ref writer, ctx);

        var id = ctx.GetObjectId(this);

        // TypeFullName is written whenever it is non-blank, even when the reference itself will
        // only be restored later by a back-patch.
        if (!string.IsNullOrWhiteSpace(TypeFullName))
        {
            writer.WriteString("TypeFullName", TypeFullName);
        }

        // The reference is emitted only when a target resolves and has a non-blank full name. A
        // typeRef that no longer resolves through the repository is skipped.
        if (typeRef is not null
            && !string.IsNullOrWhiteSpace(Type?.FullName)
        )
        {
            var typeId = ctx.GetObjectId(Type);
            if (ctx.IsAlreadySerialized(typeId))
            {
                writer.WriteNumber(ReferenceTypeJsonPropertyName, typeId);
            }
            else
            {
                ctx.RegisterBackPatch(BackPatchActionNames.TypeAliasReferencedType, id, typeId);
                ctx.AddDependencySymbol(Type);
            }
        }
    }

    protected override void DeserializeExtendedJsonProperty(
        ref JsonReaderWrapper reader,
        JsonDeserializationContext ctx)
    {
        // Unlike SclParamSymbol, the result of Read() is not checked before the value is taken.
        if (reader.ValueTextEquals("TypeFullName"))
        {
            reader.Read();
            TypeFullName = reader.GetString();
            return;
        }

        if (reader.ValueTextEquals(ReferenceTypeJsonPropertyName))
        {
            reader.Read();
            var typeObjectKey = reader.GetInt();
            var referenceType = (ISclTypeSymbol)ctx.GetObjectFromIndex(typeObjectKey, true);
            SetType(referenceType);
            return;
        }

        base.DeserializeExtendedJsonProperty(ref reader, ctx);
    }
}
