/*
 * Models a lambda type as a type symbol. Its return type is held as a single symbol reference, and
 * its parameter types as a repository-backed list built lazily from ParamRefs. It is never
 * specialized, because CreateConcreteSymbol returns the same instance. When JSON is written, the
 * return type and each parameter type go out as object ids if those objects are already
 * serialized. Otherwise a back-patch is registered, and it later sets the return type or appends a
 * parameter through the two static Apply methods.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using static Snowflake.Common.SymbolTable.Scope;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclLambdaSymbol : SclTypeSymbol, ISclLambdaSymbol
{
    /// <summary>
    /// The value under this property is an object id, not a type name.
    /// </summary>
    const string ReferencedReturnTypeJsonPropertyName = "ReferencedReturnType";
    private SclSymbolRef? returnTypeRef;
    /// <summary>
    /// Built on the first read of ParameterTypes from ParamRefs and reused afterwards.
    /// </summary>
    private SclListBaseRef? refsList;
    protected override RepositoryItemBuilder CreateBuilder()
    {
        return new RepositoryItemBuilder<SclLambdaSymbol>(Name);
    }



    /// <summary>
    /// Collects references during deserialization before the list is built; the name-only
    /// constructor starts it empty.
    /// </summary>
    internal IList<SclSymbolRef> ParamRefs { get; set; }


    public SclLambdaSymbol(string name, IEnumerable<ISclTypeSymbol> parameterTypes, ISclTypeSymbol returnType, Origin origin, string libraryName, string packageName) : base(name, name, libraryName, packageName, origin, SclScopeKind.Instance, AccessModifier.Public, false)
    {
        ((SclListBaseRef)ParameterTypes).AddRange(parameterTypes);
        ReturnType = returnType;
        this.Kind = SclSymbolKind.Lambda;
    }
    internal SclLambdaSymbol(string name) : base(name)
    {
        ParamRefs = new List<SclSymbolRef>();
    }

    internal SclLambdaSymbol() : base()
    {

    }

    /// <summary>
    /// Represent the type of the return value of the function
    /// if the function does not return any value, it is Null
    /// </summary>
    public ISclTypeSymbol? ReturnType
    {
        // Resolved through Repository on each read; null while no reference has been set.
        get => returnTypeRef?.GetItem(Repository) as ISclTypeSymbol;
        set
        {
            // Null is ignored, so the setter can set or replace the return type but never clear
            // it.
            if (value != null)
            {
                returnTypeRef = new SclSymbolRef(value);
            }
        }
    }

    public override SclSymbolKind Kind => SclSymbolKind.Lambda;

    public IList<ISclSymbol> ParameterTypes
    {
        get
        {
            if (refsList == null)
            {
                refsList = new SclListBaseRef(Repository);
                refsList.AddSymbolRefs(ParamRefs);
            }
            return refsList;
        }
    }



    public override ISclSymbol CreateConcreteSymbol(IDictionary<string, ISclTypeSymbol> concreteInfo, ISclSymbolResolver symbolResolver, IList<ISclTypeSymbol> parents)
    {
        // Lambda types are returned unchanged, whatever the type arguments are.
        return this;
    }

    internal static void ApplyLambdaParameterJsonBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        // The cast throws if sourceId maps to anything other than a lambda symbol.
        var source = (SclLambdaSymbol)ctx.GetObjectFromIndex(sourceId, false);
        source.ParamRefs ??= [];
        // A non-type object at objId makes the cast throw; a null result is stored as a reference
        // to null.
        var paramType = (ISclTypeSymbol)ctx.GetObjectFromIndex(objId, true)!;
        source.ParamRefs.Add(new SclSymbolRef(paramType));
    }

    internal static void ApplyLambdaReturnTypeBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        var source = (SclLambdaSymbol)ctx.GetObjectFromIndex(sourceId, false)!;
        var type = (ISclTypeSymbol)ctx.GetObjectFromIndex(objId, true)!;
        // The setter ignores null, so a missing type leaves any earlier return type in place.
        source.ReturnType = type;
    }

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        base.SerializeExtendedJsonProperties(ref writer, ctx);
        var functionId = ctx.GetObjectId(this);
        // Skipped when there is no return type or its full name is blank, and such a lambda reads
        // back with no return type.
        if (returnTypeRef != null && !string.IsNullOrWhiteSpace(ReturnType?.FullName))
        {
            var returnTypeId = ctx.GetObjectId(ReturnType!);
            if (ctx.IsAlreadySerialized(returnTypeId))
            {
                writer.WriteNumber(ReferencedReturnTypeJsonPropertyName, returnTypeId);
            }
            else
            {
                ctx.RegisterBackPatch(BackPatchActionNames.LambdaReturnType, functionId, returnTypeId);
                ctx.AddDependencySymbol(ReturnType!);
            }
        }
        // Parameter types are written even when the return type is omitted.
        WriteParameterTypes(writer, ctx, functionId);
    }

    protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        if (reader.ValueTextEquals(ReferencedReturnTypeJsonPropertyName) && reader.Read())
        {
            // Only the id form appears in JSON; a back-patched return type is set later through
            // ApplyLambdaReturnTypeBackpatch.
            ReturnType = (ISclTypeSymbol)ctx.GetObjectFromIndex(reader.GetInt(), true)!;
        }
        else if (reader.ValueTextEquals("ParameterTypes"))
        {
            LoadParameterTypeArrayFromJson(ref reader, ctx);
        }
        else
        {
            base.DeserializeExtendedJsonProperty(ref reader, ctx);
        }
    }
    /// <summary>
    /// Written items become ids, unwritten ones become back-patches plus dependencies, and null
    /// slots become JSON null; an empty list writes no property at all.
    /// </summary>
    private void WriteParameterTypes(Utf8JsonWriter writer, JsonSerializationContext ctx, int id)
    {
        if (ParameterTypes.Count > 0)
        {
            writer.WritePropertyName("ParameterTypes");
            writer.WriteStartArray();
            foreach (var item in ParameterTypes)
            {
                if (item != null)
                {
                    var itemId = ctx.GetObjectId(item);
                    if (ctx.IsAlreadySerialized(itemId))
                    {
                        writer.WriteNumberValue(itemId);
                    }
                    else
                    {
                        ctx.RegisterBackPatch(BackPatchActionNames.LambdaParamType, id, itemId);
                        ctx.AddDependencySymbol(item);
                    }
                }
                else
                {
                    writer.WriteNullValue();
                }
            }
            writer.WriteEndArray();
        }
    }

    /// <summary>
    /// Each number is an object id whose symbol is appended to ParamRefs. Any token other than a
    /// number or null throws, as does a missing array start.
    /// </summary>
    private void LoadParameterTypeArrayFromJson(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
        {
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            {
                // A null entry, which WriteParameterTypes can write, is skipped.
                if (reader.TokenType == JsonTokenType.Null)
                {
                    continue;
                }
                if (reader.TokenType == JsonTokenType.Number)
                {
                    var item = (ISclSymbol)ctx.GetObjectFromIndex(reader.GetInt(), true)!;
                    ParamRefs.Add(new SclSymbolRef(item));
                }
                else
                {
                    ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
                }
            }
        }
        else
        {
            ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    /// <summary>
    /// This class is supposed to serialize to a binary format
    /// But it is not updated and probably wont work
    /// </summary>
    protected class SclLambdaSymbolSerializer : ScopeItemSerializer<SclLambdaSymbol>
    {
        public override long Key => 637762385455085471L;

        protected override SclLambdaSymbol CreateObject(SerializerContext ctx)
        {
            return new SclLambdaSymbol();

        }
        protected override void SerializeScope(SclLambdaSymbol node, SerializerContext ctx)
        {
            // Field order must match DeserializeScope; null package and library names are written
            // as empty strings.
            ctx.Write(node.Key!);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName!);
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            // The return type is written as its raw reference, which may be null when none was
            // set.
            ctx.Write(node.returnTypeRef);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
            ctx.Write((node.ParameterTypes as SclListBaseRef)!.GetRefs(),
                    (f, ctx) => { ctx.Write(f); });
        }

        protected override void DeserializeScope(SclLambdaSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>()!;
            node.name = ctx.Reader.ReadString();
            node.FullName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
            node.returnTypeRef = ctx.Read<SclSymbolRef>();
            node.LibraryName = ctx.Reader.ReadString();
            node.ParamRefs = ctx.ReadCollection<List<SclSymbolRef>>(
                (n) => new List<SclSymbolRef>(n),
                (int n, List<SclSymbolRef> collection, SerializerContext ctx) =>
                {
                    collection.Add(ctx.Read<SclSymbolRef>()!);
                });
        }
    }
}
