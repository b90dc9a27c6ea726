/*
 * Represents a Scala type parameter, such as T, with an optional bound kind, a list of boundary
 * types and an optional concrete type. Boundaries live in two forms. boundaryRefs is a raw list of
 * references, filled by deserialization and back-patches. boundaryTypesList is an SclListBaseRef
 * over the Repository, created by the constructor or built lazily from boundaryRefs on the first
 * read of BoundaryTypes. CreateConcreteSymbol replaces the parameter with the concrete type mapped
 * to its name. Both binary and JSON serialization write boundaries and the concrete type as
 * references, and JSON defers references not yet written through back-patches.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclTypeParamSymbol : SclSymbol, ISclTypeParamSymbol
{
#region Serialization
    [ExcludeFromCodeCoverageAttribute][Export(typeof(ISerializerDelegate))]
    protected class SclTypeParamSymbolSerializer : SerializerDelegate<SclTypeParamSymbol>
    {
        public override long Key => 637702634975261908;

        protected override SclTypeParamSymbol CreateObject(SerializerContext ctx)
            => new SclTypeParamSymbol();

        protected override void Deserialize(SclTypeParamSymbol node, SerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.name = ctx.Reader.ReadString()!;
            node.FullName = ctx.Reader.ReadString()!;
            node.LibraryName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
            node.BoundType = (SclTypeParamBoundary)ctx.Reader.ReadByte();
            // The cast expects the reference Serialize wrote, which may be null when no concrete
            // type was set.
            node.concreteTypeRef = (SclSymbolRef)ctx.Read();
            // ReadCollection gives the stored count n, used as the list's initial capacity; each
            // element is then read as one reference.
            node.boundaryRefs = ctx.ReadCollection(n => new List<SclSymbolRef>(n), (n, collection, ctx2) =>
            {
                collection.Add((SclSymbolRef) ctx2.Read());
            });
        }

        protected override void Serialize(SclTypeParamSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write((byte)node.BoundType);
            ctx.Write(node.concreteTypeRef!);
            // Assumes BoundaryTypes is an SclListBaseRef and writes its underlying references, not
            // the resolved symbols.
            ctx.Write(((SclListBaseRef)node.BoundaryTypes).GetRefs(), (f, ctx2) => ctx2.Write(f));
        }
    }
#endregion

#region Overrrides
    

    protected override RepositoryItemBuilder CreateBuilder()
    {
        return new RepositoryItemBuilder<SclTypeParamSymbol>(Name);
    }

#endregion
    /// <summary>
    /// Builds boundaryTypesList directly from the given boundaries. A null concreteType is ignored
    /// by the setter.
    /// </summary>
    public SclTypeParamSymbol(string name, string fullName, string libraryName,
        string packageName, Origin origin, SclTypeParamBoundary boundType = SclTypeParamBoundary.UnBound,
        IEnumerable<ISclSymbol>? boundaryTypes = null, ISclSymbol? concreteType = null) :
        base(name, fullName, libraryName, packageName, origin)
    {
        BoundType = boundType;
        boundaryTypesList = new SclListBaseRef(Repository);
        boundaryTypesList.AddRange(boundaryTypes);
        ConcreteType = concreteType;
    }

    /// <summary>
    /// Empty constructor needed for serialization
    /// </summary>
    internal SclTypeParamSymbol() : base()
    {
        // Deserialization and JSON back-patches add to this list, so it must exist before any of
        // them run.
        boundaryRefs = new List<SclSymbolRef>();
    }

    public SclTypeParamBoundary BoundType { get; private set; }

    /// <summary>
    /// A type parameter never counts as concrete-from-generic; the value is fixed at false.
    /// </summary>
    public bool IsConcreteFromGeneric => false;

    internal IList<SclSymbolRef> BoundaryRefs => boundaryRefs;
    public ISclSymbol? ConcreteType
    {
        set
        {
            // Null is ignored, so an assigned concrete type cannot be cleared through this setter.
            if (value is not null)
            {
                concreteTypeRef = new SclSymbolRef(value);
            }
        }
        get
        {
            return concreteTypeRef?.GetItem(Repository);
        }
    }

    public IList<ISclSymbol> BoundaryTypes
    {
        get
        {
            // Built once from boundaryRefs on first access. Boundary back-patches add to
            // boundaryRefs, so they need to run before this getter is first called.
            if (boundaryTypesList is null)
            {
                boundaryTypesList = new SclListBaseRef(Repository);
                boundaryTypesList.AddSymbolRefs(boundaryRefs);
            }
            return boundaryTypesList;
        }
    }

    private SclSymbolRef? concreteTypeRef;
    private SclListBaseRef? boundaryTypesList;
    private IList<SclSymbolRef> boundaryRefs;
    
    public override ISclSymbol CreateConcreteSymbol(
        IDictionary<string, ISclTypeSymbol> concreteInfo,
        ISclSymbolResolver symbolResolver,
        IList<ISclTypeSymbol> parents)
    {
        // Substitution is by simple Name. Example: with concreteInfo {"T": Int}, parameter "T"
        // returns Int, while parameter "U" returns itself unchanged.
        if (concreteInfo.TryGetValue(Name, out var concreteType))
        {
            return concreteType;
        }

        return this;
    }
    /// <summary>
    /// Each TypeParamBoundaryType back-patch adds one boundary reference to the raw list. Several
    /// back-patches for the same parameter add in the order the reader applies them.
    /// </summary>
    internal static void ApplyTypeParamBoundaryJsonBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        var source =
            (SclTypeParamSymbol)ctx.GetObjectFromIndex(sourceId, true);

        var referenceSymbol =
            (ISclSymbol)ctx.GetObjectFromIndex(objId, true);

        source.BoundaryRefs.Add(new SclSymbolRef(referenceSymbol));
    }

    internal static void ApplyTypeParamConcreteTypeJsonBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        var source =
            (SclTypeParamSymbol)ctx.GetObjectFromIndex(sourceId, true);

        var referenceSymbol =
            (ISclSymbol)ctx.GetObjectFromIndex(objId, true);

        source.ConcreteType = referenceSymbol;
    }

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer,
        JsonSerializationContext ctx)
    {
        base.SerializeExtendedJsonProperties(ref writer, ctx);

        var id = ctx.GetObjectId(this);
        WriteBoundaryTypesReferences(writer, ctx, id);

        // Checks the stored reference, but the id comes from ConcreteType, which resolves through
        // the repository.
        if (concreteTypeRef is not null)
        {
            var typeId = ctx.GetObjectId(ConcreteType!);

            if (ctx.IsAlreadySerialized(typeId))
            {
                writer.WriteNumber("ConcreteTypeRef", typeId);
            }
            else
            {
                ctx.RegisterBackPatch(BackPatchActionNames.TypeParamConcreteType, id, typeId);
                ctx.AddDependencySymbol(ConcreteType!);
            }
        }
    }

    protected override void DeserializeExtendedJsonProperty(
        ref JsonReaderWrapper reader,
        JsonDeserializationContext ctx)
    {
        // Each id in BoundaryTypes must already be resolvable. Any token other than a number
        // inside the array throws, and so does any value other than an array for the property.
        if (reader.ValueTextEquals("BoundaryTypes"))
        {
            if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
            {
                LoadBoundaryTypeReferences(ref reader, ctx);
            }
            else
            {
                ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
            }
        }
        else if (reader.ValueTextEquals("ConcreteTypeRef"))
        {
            if (reader.Read() && reader.TokenType == JsonTokenType.Number)
            {
                // Ids here are looked up without the extra flag that the back-patch methods pass.
                if (ctx.GetObjectFromIndex(reader.GetInt()) is ISclSymbol concreteSymbol)
                {
                    ConcreteType = concreteSymbol;
                }
                else
                {
                    ScalaSymbolJsonHelper.ThrowForIdNotFound(reader.GetInt());
                }
            }
            else
            {
                ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
            }
        }
        else
        {
            base.DeserializeExtendedJsonProperty(ref reader, ctx);
        }
    }

    private void LoadBoundaryTypeReferences(ref JsonReaderWrapper reader,
        JsonDeserializationContext ctx)
    {
        // Reads until EndArray. An empty array adds nothing.
        while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
        {
            if (reader.TokenType == JsonTokenType.Number)
            {
                if (ctx.GetObjectFromIndex(reader.GetInt()) is ISclSymbol symbol)
                {
                    BoundaryRefs.Add(new SclSymbolRef(symbol));
                }
                else
                {
                    ScalaSymbolJsonHelper.ThrowForIdNotFound(reader.GetInt());
                }
            }
            else
            {
                ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
            }
        }
    }

    private void WriteBoundaryTypesReferences(Utf8JsonWriter writer, JsonSerializationContext ctx, int id)
    {
        // The array is written only when there is at least one boundary. Boundaries not yet
        // serialized are left out of it and linked later through back-patches. If every boundary
        // is deferred, the result is an empty "[]".
        if (BoundaryTypes.Count > 0)
        {
            writer.WritePropertyName("BoundaryTypes");
            writer.WriteStartArray();

            foreach (var boundaryType in BoundaryTypes)
            {
                var typeId = ctx.GetObjectId(boundaryType);
                if (ctx.IsAlreadySerialized(typeId))
                {
                    writer.WriteNumberValue(typeId);
                }
                else
                {
                    ctx.RegisterBackPatch(BackPatchActionNames.TypeParamBoundaryType, id, typeId);
                    ctx.AddDependencySymbol(boundaryType);
                }
            }

            writer.WriteEndArray();
        }
    }
}
