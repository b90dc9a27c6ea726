/*
 * Models a function in the Scala symbol table. The return type is kept as a full-name string and
 * looked up through a resolver on each request. Parameter types live in a repository-backed list.
 * The public constructor fills that list directly. Deserialization first gathers SclSymbolRef
 * entries in ParamTypesRefs, from the JSON array or later through back-patches, and the list is
 * built from them on the first read of ParameterTypes. CreateConcreteSymbol turns a generic
 * function into a specialized copy when type arguments change its return or parameter types.
 */
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.Collections.Generic;
using System;
using static Snowflake.Common.SymbolTable.Scope;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Snowflake.Common.SymbolTable.Interfaces;
using System.Linq;
using System.Text.Json;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclFunctionSymbol : SclScopeSymbol, ISclFunctionSymbol, ISclSymbolWithType, ISclSymbolWithAccessModifier
{
    public SclScopeKind ScopeKind { get; private set; }
    public AccessModifier AccessModifier { get; private set; }
    public bool IsConcreteFromGeneric { get; protected set; } = false;
    protected override RepositoryItemBuilder CreateBuilder()
    {
        return new RepositoryItemBuilder<SclFunctionSymbol>(Name);
    }
    /// <summary>
    /// Null on instances made through the name-only or parameterless constructor until
    /// ParameterTypes is first read; the public constructor sets it at once.
    /// </summary>
    private SclListBaseRef? paramTypesListRef;
    public IList<ISclSymbol> ParameterTypes // parameterTypes
    {
        get
        {
            // The list is built only once, from ParamTypesRefs, so every reference, including
            // back-patched ones, must be in ParamTypesRefs before the first read.
            if (paramTypesListRef == null)
            {
                paramTypesListRef = new SclListBaseRef(Repository);
                paramTypesListRef.AddSymbolRefs(ParamTypesRefs);
            }
            return paramTypesListRef;
        }
    }

    public int ParamListCount { get; private set; } // List count for multiple params declarations

    public SclFunctionSymbol(
        string name,
        string fullName,
        string libraryName,
        string packageName,
        Origin origin,
        ISclTypeSymbol returnType,
        SclScopeKind scopeKind,
        AccessModifier accessModifier,
        IEnumerable<ISclSymbol> parameterTypes,
        int paramListCount = 1,
        bool isConcreteFromGeneric = false

    )
        : base(name, fullName, libraryName, packageName, SclSymbolKind.Function, origin)
    {
        // A null return type leaves TypeFullName null, which lets ResolveType fall back to
        // TypeFullNameFromAST.
        TypeFullName = returnType?.FullName;
        ScopeKind = scopeKind;
        AccessModifier = accessModifier;
        // Filled directly here, so ParamTypesRefs stays null on instances built this way and only
        // this list is used.
        paramTypesListRef = new SclListBaseRef(Repository);
        paramTypesListRef.AddRange(parameterTypes);
        ParamListCount = paramListCount;
        IsConcreteFromGeneric = isConcreteFromGeneric;
    }
    internal SclFunctionSymbol(string name) : base(name)
    {
        // Starts empty so that JSON reading and back-patches can append references to it.
        ParamTypesRefs = new List<SclSymbolRef>();
    }

    private SclFunctionSymbol() : base() { }
    /// <summary>
    /// This property is a place holder only to deserialize correctly the return types with unknown names
    /// </summary>
    public string? TypeFullName { get; set; }

    /// <summary>
    /// Not written to JSON; ResolveType uses it only when TypeFullName is null.
    /// </summary>
    public string? TypeFullNameFromAST { get; set; } = null;

    /// <summary>
    /// Property needed to store a repository ref to be able to get and create list base ref properly
    /// </summary>
    internal IList<SclSymbolRef> ParamTypesRefs { get; set; }
    public override SclSymbolKind Kind => SclSymbolKind.Function;

    public override ISclSymbol CreateConcreteSymbol(IDictionary<string, ISclTypeSymbol> concreteInfo, ISclSymbolResolver symbolResolver, IList<ISclTypeSymbol> parents)
    {
        // replacementType becomes the copy's return type; a difference between the two results is
        // one of the two conditions that trigger a specialized copy.
        var (concreteType, replacementType) = SclSymbolResolver.GetConcreteSymbol(
            this,
            concreteInfo,
            symbolResolver,
            parents
        );
        // Only SclParamSymbol children are mapped, in order, so parameters lines up index by index
        // with ParameterTypes for the comparison below.
        var oldTypes = GetAllSymbols().OfType<SclParamSymbol>().ToArray();
        var parameters = new List<ISclSymbol>();

        foreach (var oldType in oldTypes)
        {
            var (_, replacement) = SclSymbolResolver.GetConcreteSymbol(oldType, concreteInfo, symbolResolver, parents);
            parameters.Add(replacement);
        }

        // Example: if ParameterTypes[0] is a type parameter T and concreteInfo maps T to another
        // type, the replacement at position 0 differs, so a new function is built; when nothing
        // differs, this same instance is returned.
        if (concreteType != replacementType || !GenericsHelper.EqualsPositions(ParameterTypes, parameters))
        {
            // Both names derive from the short Name; the only difference between the two calls is
            // passing an empty string or FullName.
            var newName = ScopeHelper.ReplaceGenericFunctionName(Name, string.Empty, parameters, concreteInfo, concreteInfo.Count);
            var newFullName = ScopeHelper.ReplaceGenericFunctionName(Name, this.FullName, parameters, concreteInfo, concreteInfo.Count);
            // The copy is flagged IsConcreteFromGeneric and keeps this function's scope kind,
            // access modifier and parameter list count.
            var newFunction = new SclFunctionSymbol(newName, newFullName, this.LibraryName, this.PackageName, this.Origin,
                                                    replacementType, ScopeKind, AccessModifier,
                                                    parameters, this.ParamListCount, true);
            newFunction.SetRepository(this.Repository);
            // Type parameter children are not carried over; every other child, parameters
            // included, is specialized through its own CreateConcreteSymbol and left out when that
            // returns null.
            var symbols = this.GetAllSymbols().Where(s => s is not ISclTypeParamSymbol).ToArray();
            foreach (var symbol in symbols)
            {
                var newSymbol = symbol.CreateConcreteSymbol(concreteInfo, symbolResolver, parents);
                if (newSymbol != null)
                {
                    newFunction.AddSymbol(newSymbol);
                }
            }

            return newFunction;
        }

        return this;
    }

    public ISclTypeSymbol? ResolveType(ISclSymbolResolver resolver)
    {
        // The AST name is tried only when the lookup found nothing and TypeFullName itself is
        // null, not when a set name fails to resolve.
        var symbol = resolver.GetSymbolFromFullName(TypeFullName) as ISclTypeSymbol;
        if (symbol == null && TypeFullName == null && TypeFullNameFromAST != null)
        {
            symbol = resolver.GetSymbol(TypeFullNameFromAST, true) as ISclTypeSymbol;
        }
        return symbol;
    }

    public void SetType(ISclTypeSymbol? type)
    {
        // Only the name is stored, so the symbol is looked up again on every ResolveType call;
        // passing null clears it.
        TypeFullName = type?.FullName;
    }

    /// <summary>
    /// Runs for each parameter type that had not been serialized when the array was written, and
    /// appends its reference to ParamTypesRefs. An objId of -1 does nothing; any other id that
    /// yields no symbol throws.
    /// </summary>
    internal static void ApplyFunctionParameterTypeJsonBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        var source = (SclFunctionSymbol)ctx.GetObjectFromIndex(sourceId, false);
        // Instances made by the parameterless constructor have no list yet.
        source.ParamTypesRefs ??= [];
        if (objId != -1)
        {
            var paramType = ctx.GetObjectFromIndex(objId, false) as ISclSymbol;
            if (paramType != null)
            {
                source.ParamTypesRefs.Add(new SclSymbolRef(paramType));
                return;
            }
            ScalaSymbolJsonHelper.ThrowForIdNotFound(objId);
        }
    }

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        base.SerializeExtendedJsonProperties(ref writer, ctx);
        // This id ties the back-patches registered for parameter types to this function.
        var funcId = ctx.GetObjectId(this);
        // Default values are left out: an unset access modifier, a false flag, an empty parameter
        // list, a zero count and a blank type name write nothing, and reading leaves the initial
        // value in place.
        if (AccessModifier != default)
        {
            writer.WriteString("AccessModifier", AccessModifier.ToString());
        }
        if (IsConcreteFromGeneric)
        {
            writer.WriteBoolean(nameof(IsConcreteFromGeneric), IsConcreteFromGeneric);
        }
        if (ParameterTypes.Count > 0)
        {
            WriteParameterTypesArray(ref writer, ctx, funcId);
        }
        if (ParamListCount > 0)
        {
            writer.WriteNumber("ParamListCount", ParamListCount);
        }
        if (!string.IsNullOrWhiteSpace(TypeFullName))
        {
            writer.WriteString(nameof(TypeFullName), TypeFullName);
        }

    }

    protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        // Each branch reads past the property name to its value; ParameterTypes is the exception
        // because its helper performs that Read itself.
        if (reader.ValueTextEquals("AccessModifier") && reader.Read())
        {
            // The enum is written by member name, so Enum.Parse throws if the text is not a member
            // name.
            AccessModifier = Enum.Parse<AccessModifier>(reader.GetString()!);
        }
        else if (reader.ValueTextEquals(nameof(IsConcreteFromGeneric)) && reader.Read())
        {
            IsConcreteFromGeneric = reader.GetBoolean();
        }
        else if (reader.ValueTextEquals(nameof(TypeFullName)) && reader.Read())
        {
            TypeFullName = reader.GetString();
        }
        else if (reader.ValueTextEquals(nameof(ParamListCount)) && reader.Read())
        {
            ParamListCount = reader.GetInt();
        }
        else if (reader.ValueTextEquals("ParameterTypes"))
        {
            DeserializeParameterTypesFromJson(ref reader, ctx);
        }
        else
        {
            // Unrecognized properties go to the base class.
            base.DeserializeExtendedJsonProperty(ref reader, ctx);
        }
    }
    private void DeserializeParameterTypesFromJson(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        // Expects an array of object ids. Null entries are skipped, any other non-number token
        // throws, and an id that yields no symbol throws.
        if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
        {
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            {
                if (reader.TokenType == JsonTokenType.Number)
                {
                    // Created only when a number arrives, so an empty or all-null array leaves
                    // ParamTypesRefs as it was.
                    ParamTypesRefs ??= [];
                    var itemRef = ctx.GetObjectFromIndex(reader.GetInt(), false) as ISclSymbol;
                    if (itemRef != null)
                    {
                        ParamTypesRefs.Add(new SclSymbolRef(itemRef));
                    }
                    else
                    {
                        ScalaSymbolJsonHelper.ThrowForIdNotFound(reader.GetInt());
                    }
                }
                else if (reader.TokenType != JsonTokenType.Null)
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
    /// <summary>
    /// Only parameter types that are already serialized are written as ids; the rest are left out
    /// of the array and registered as back-patches and dependencies, to be appended later by
    /// ApplyFunctionParameterTypeJsonBackpatch. Example: with A already written as id 4 and B not
    /// yet written, the array is [4] and B arrives by back-patch.
    /// </summary>
    private void WriteParameterTypesArray(ref Utf8JsonWriter writer, JsonSerializationContext ctx, int id)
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
                    ctx.RegisterBackPatch(BackPatchActionNames.FunctionParameterType, id, itemId);
                    ctx.AddDependencySymbol(item);
                }
            }
            else
            {
                // A null entry keeps its slot as JSON null, which reading skips.
                writer.WriteNullValue();
            }
        }
        writer.WriteEndArray();
    }
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    /// <summary>
    /// This class is supposed to serialize to a binary format
    /// But it is not updated and probably won't work
    /// </summary>
    protected class SclFunctionSymbolSerializer : ScopeItemSerializer<SclFunctionSymbol>
    {
        public override long Key => 637769732263371089L;
        protected override SclFunctionSymbol CreateObject(SerializerContext ctx)
        {
            return new SclFunctionSymbol();
        }
        protected override void DeserializeScope(SclFunctionSymbol node, SerializerContext ctx)
        {
            // The fields must be read in exactly the order SerializeScope writes them; changing
            // one side alone shifts every later field.
            node.Key = ctx.Read<ISymbolKey>()!;
            node.name = ctx.Reader.ReadString();
            node.FullName = ctx.Reader.ReadString();
            node.PackageName = ctx.Reader.ReadString();
            node.Origin = (Origin)ctx.Reader.ReadByte();
            node.ScopeKind = (SclScopeKind)ctx.Reader.ReadByte();
            node.AccessModifier = (AccessModifier)ctx.Reader.ReadByte();
            node.TypeFullName = ctx.Reader.ReadString();
            node.LibraryName = ctx.Reader.ReadString();
            node.IsConcreteFromGeneric = ctx.Reader.ReadBoolean();
            node.ParamTypesRefs = ctx.ReadCollection<List<SclSymbolRef>>(
               (n) => new List<SclSymbolRef>(n),
               (int n, List<SclSymbolRef> collection, SerializerContext ctx) => { collection.Add(ctx.Read<SclSymbolRef>()!); });
        }

        protected override void SerializeScope(SclFunctionSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key!);
            ctx.Writer.Write(node.Name);
            ctx.Writer.Write(node.FullName!);
            // Null names are written as empty strings, so they read back as empty, not null.
            ctx.Writer.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
            ctx.Writer.Write((byte)node.ScopeKind);
            ctx.Writer.Write((byte)node.AccessModifier);
            ctx.Writer.Write(node.TypeFullName ?? string.Empty);
            ctx.Writer.Write(node.LibraryName ?? string.Empty);
            ctx.Write(node.IsConcreteFromGeneric);
            // The cast holds for every list this class builds, and exposes the raw references for
            // writing.
            ctx.Write(((SclListBaseRef)node.ParameterTypes).GetRefs(), (f, ctx) => { ctx.Write(f); });
        }
    }
}
