/*
 * Represents one parameter in the Scala symbol table: its name, its type and the flags implicit,
 * class parameter, optional and asterisk. The type is not held directly but as an SclSymbolRef
 * that the Type getter resolves through the Repository on every read. A nested binary serializer
 * writes and reads the fields in one fixed order. The JSON path writes the type's object id when
 * that type is already serialized; otherwise it registers a back-patch, which
 * ApplyParamTypeJsonBackpatch later completes through SetType. CreateConcreteSymbol builds a copy
 * whose generic type is swapped for a concrete one.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclParamSymbol : SclSymbol, ISclParamSymbol, ISclSymbolWithType
{
#region Serialization

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. Deserialize must read exactly the sequence
    /// Serialize writes, or every later field is read from the wrong bytes.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute][Export(typeof(ISerializerDelegate))]
    protected class SclParamSymbolSerializer : SerializerDelegate<SclParamSymbol>
    {
        public override long Key => 637769736444650331;

        protected override SclParamSymbol CreateObject(SerializerContext ctx)
            => new SclParamSymbol();

        protected override void Deserialize(SclParamSymbol node, SerializerContext ctx)
        {
            // The reads mirror Serialize field for field, including the byte cast for Origin and
            // the four booleans in the order implicit, class param, optional, asterisk.
            node.Key = (ISymbolKey)ctx.Read();
            node.name = ctx.Reader.ReadString()!;
            node.FullName = ctx.Reader.ReadString()!;
            node.typeRef = (SclSymbolRef?)ctx.Read();
            node.LibraryName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
            node.IsImplicit = ctx.Reader.ReadBoolean();
            node.IsClassParam = ctx.Reader.ReadBoolean();
            node.IsOptional = ctx.Reader.ReadBoolean();
            node.HasAsterisk = ctx.Reader.ReadBoolean();
        }

        protected override void Serialize(SclParamSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName);
            ctx.Write(node.typeRef);
            // A null LibraryName or PackageName is written as an empty string, so after a round
            // trip it comes back as "" rather than null.
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write(node.IsImplicit);
            ctx.Writer.Write(node.IsClassParam);
            ctx.Writer.Write(node.IsOptional);
            ctx.Writer.Write(node.HasAsterisk);
        }
    }
#endregion
#region Overrides
    protected override Zenletia.Common.Store.RepositoryItemBuilder CreateBuilder()
    {
        return new Zenletia.Common.Store.RepositoryItemBuilder<SclParamSymbol>(Name);
    }
#endregion

    /// <summary>
    /// The type goes through the Type setter, which ignores null, so passing a null type leaves
    /// both the reference and TypeFullName unset.
    /// </summary>
    public SclParamSymbol(string name, string fullName, string libraryName,
        string packageName, Origin origin, ISclTypeSymbol type, bool isImplicit = false,
        bool isClassParam = false, bool isOptional = false, bool hasAsterisk = false): 
        base(name, fullName, libraryName, packageName, origin)
    {
        Type = type;
        IsImplicit = isImplicit;
        IsClassParam = isClassParam;
        IsOptional = isOptional;
        HasAsterisk = hasAsterisk;
    }

    /// <summary>
    /// The serializer uses this parameterless constructor and then fills every field in
    /// Deserialize.
    /// </summary>
    internal SclParamSymbol() : base() { }

    public override SclSymbolKind Kind => SclSymbolKind.Parameter;

    /// <summary>
    /// The Type setter fills this, as does the JSON "TypeFullName" property. ResolveType uses it to
    /// look the type up by name when no reference is stored.
    /// </summary>
    public string? TypeFullName { get; set; }

    /// <summary>
    /// Represents the type name read from the Scala AST (if any)
    /// </summary>
    public string? TypeFullNameFromAST { get; set; }

    /// <summary>
    /// The getter yields null when no reference is stored or when the repository item is not an
    /// ISclTypeSymbol. The setter skips null values, so an assigned type can be replaced but never
    /// cleared.
    /// </summary>
    public ISclTypeSymbol? Type
    {
        get
        {
            return typeRef?.GetItem(Repository) as ISclTypeSymbol;
        }
        set
        {
            if (value != null)
            {
                typeRef = new SclSymbolRef(value);
                TypeFullName = value.FullName;
            }
        }
    }

    public bool IsImplicit { get; internal set; }

    /// <summary>
    /// This is true only when the resolved type is a type parameter such as T. It is false when
    /// Type is null.
    /// </summary>
    public bool IsGeneric => Type is ISclTypeParamSymbol;

    public bool IsClassParam { get; internal set; }

    public bool IsOptional { get; internal set; }

    public bool HasAsterisk { get; internal set; }

    private SclSymbolRef? typeRef;

    private const string ReferenceTypeJsonPropertyName = "ReferencedType";

    /// <summary>
    /// Asks the current type to make itself concrete. If that returns the same instance (for
    /// example a non-generic type, or a null Type, since null == null), this symbol is reused.
    /// Otherwise a new parameter is built with substituted names. Example: Type is type parameter
    /// "T" and concreteInfo maps "T" to Int; SclTypeParamSymbol returns Int, which differs from T,
    /// so a new parameter typed Int is returned.
    /// </summary>
    public override ISclSymbol CreateConcreteSymbol(IDictionary<string, ISclTypeSymbol> concreteInfo,
        ISclSymbolResolver symbolResolver, IList<ISclTypeSymbol> parents)
    {
        var newType = (Type as ISclSymbol)?.CreateConcreteSymbol(concreteInfo, symbolResolver, parents) as ISclTypeSymbol;
        if (newType == Type)
        {
            return this;
        }

        var newName = ScopeHelper.ReplaceGenericNameForAll(Name, concreteInfo);
        var newFullname = ScopeHelper.ReplaceGenericNameForAll(FullName, concreteInfo);

        return new SclParamSymbol(newName, newFullname, LibraryName,
            PackageName, Origin, newType!, IsImplicit, IsClassParam, IsOptional, HasAsterisk);
    }

    /// <summary>
    /// Tries three sources in turn: the stored type reference, then a resolver lookup by
    /// TypeFullName. The AST name is tried last, and only when TypeFullName is null and the lookup
    /// found nothing.
    /// </summary>
    public ISclTypeSymbol? ResolveType(ISclSymbolResolver resolver)
    {
        if (Type != null)
        {
            return Type;
        }

        var type = resolver.GetSymbolFromFullName(TypeFullName) as ISclTypeSymbol;

        if (type == null && TypeFullName == null && TypeFullNameFromAST != null)
        {
            type = resolver.GetSymbol(TypeFullNameFromAST, true) as ISclTypeSymbol;
        }

        return type;
    }
    
    public void SetType(ISclTypeSymbol type)
    {
        Type = type;
    }

    /// <summary>
    /// Runs when the JSON reader reaches a back-patch registered as ParamReferencedType. Both
    /// objects exist in the context by then, so the type can be set on the parameter.
    /// </summary>
    internal static void ApplyParamTypeJsonBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        var source = (SclParamSymbol)ctx.GetObjectFromIndex(sourceId);
        var referencedType = (ISclTypeSymbol)ctx.GetObjectFromIndex(objId, true);
        
        source.SetType(referencedType);
    }

    /// <summary>
    /// Boolean flags are written only when true. On reading, an absent flag keeps its default of
    /// false.
    /// </summary>
    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        base.SerializeExtendedJsonProperties(ref writer, ctx);

        var id = ctx.GetObjectId(this);

        if (Type is { } referencedType)
        {
            var referencedTypeId = ctx.GetObjectId(referencedType);
            // Only an already-written type has an id the reader can resolve. Otherwise the link is
            // deferred as a back-patch, and the type is queued as a dependency so that it gets
            // written.
            if (ctx.IsAlreadySerialized(referencedTypeId))
            {
                writer.WritePropertyName(ReferenceTypeJsonPropertyName);
                writer.WriteNumberValue(referencedTypeId);
            }
            else
            {
                ctx.RegisterBackPatch(BackPatchActionNames.ParamReferencedType, id, referencedTypeId);
                ctx.AddDependencySymbol(referencedType);
            }
        }

        if (!string.IsNullOrWhiteSpace(TypeFullName))
        {
            writer.WriteString("TypeFullName", TypeFullName);
        }

        if (IsImplicit)
        {
            writer.WriteBoolean("IsImplicit", IsImplicit);
        }

        if (IsOptional)
        {
            writer.WriteBoolean("IsOptional", IsOptional);
        }

        if (IsClassParam)
        {
            writer.WriteBoolean("IsClassParam", IsClassParam);
        }

        if (HasAsterisk)
        {
            writer.WriteBoolean("HasAsterisk", HasAsterisk);
        }
    }

    protected override void DeserializeExtendedJsonProperty(
        ref JsonReaderWrapper reader,
        JsonDeserializationContext ctx)
    {
        // Each branch checks the property name and then Read() to step onto the value. A match
        // returns at once; unknown names fall through to the base class.
        if (reader.ValueTextEquals("HasAsterisk") && reader.Read())
        {
            HasAsterisk = reader.GetBoolean();
            return;
        } 
        
        if (reader.ValueTextEquals("IsImplicit") && reader.Read())
        {
            IsImplicit = reader.GetBoolean();
            return;
        }

        if (reader.ValueTextEquals("IsOptional") && reader.Read())
        {
            IsOptional = reader.GetBoolean();
            return;
        }

        if (reader.ValueTextEquals("IsClassParam") && reader.Read())
        {
            IsClassParam = reader.GetBoolean();
            return;
        }

        if (reader.ValueTextEquals("TypeFullName") && reader.Read())
        {
            TypeFullName = reader.GetString();
            return;
        }
        
        // This property appears only when the type was serialized earlier, so its index can be
        // resolved right away.
        if (reader.ValueTextEquals(ReferenceTypeJsonPropertyName) && reader.Read())
        {
            var referenceTypeId = reader.GetInt();

            var referenceType = (ISclTypeSymbol)ctx.GetObjectFromIndex(referenceTypeId, true);

            SetType(referenceType);
            return;
        }
        
        base.DeserializeExtendedJsonProperty(ref reader, ctx);
    }
}
