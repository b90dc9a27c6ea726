/*
 * Base for Scala symbols that are also scopes holding child symbols, which are looked up by keys
 * that SclSymbolKeyFactory builds from names. The constructors and Rename keep Key built from the
 * current name. SerializeToJson writes the scope's own fields and then a Symbols array. Children
 * that were already written go into that array as ids; the rest are recorded as ScopeChild
 * back-patches and dependency symbols, and ApplyScopeBackpatch later adds each one from its pair
 * of ids. Reading walks the properties until the object ends, resolves Symbols ids through the
 * context index, and passes unknown names to a hook that subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using ScopeDependency = System.Collections.Generic.KeyValuePair<int, int>;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[System.Diagnostics.DebuggerDisplay("{Name}")]
public abstract class SclScopeSymbol : Scope, ISclScopeSymbol
{
    /// <summary>
    /// Backs the overridden Name. Rename rewrites it together with Key.
    /// </summary>
    protected string name;

    protected SclScopeSymbol(string name, string fullName, string libraryName, string packageName, SclSymbolKind kind, Origin origin = Origin.Source)
        : base(name)
    {
        this.name = name;
        // Name reads the field assigned just above, so this must come after that assignment.
        Key = SclSymbolKeyFactory.CreateKey(Name);
        FullName = fullName;
        LibraryName = libraryName;
        PackageName = packageName;
        Kind = kind;
        Origin = origin;
    }

    protected internal SclScopeSymbol(string name) : base(name)
    {
        this.name = name;
        Key = SclSymbolKeyFactory.CreateKey(Name);
    }

    protected SclScopeSymbol() { }

    public override string Name => name;

    public ISymbolKey Key { get; protected set; }

    /// <inheritdoc/>
    public virtual SclSymbolKind Kind { get; set; }

    /// <inheritdoc/>
    public string FullName { get; set; }

    /// <inheritdoc/>
    public string LibraryName { get; internal set; }

    /// <inheritdoc/>
    public Origin Origin { get; protected set; }

    /// <inheritdoc/>
    public string PackageName { get; protected set; }

    protected SclSymbolRef ParentRef { get; set; }

    /// <summary>
    /// A null name returns null before any key is built. Otherwise the lookup goes through the
    /// Scope overload by key, and a found symbol that is not an ISclSymbol also gives null.
    /// </summary>
    public ISclSymbol GetSymbol(string name)
    {
        if (name == null)
        {
            return null;
        }

        var key = SclSymbolKeyFactory.CreateKey(name);

        return GetSymbol(key) as ISclSymbol;
    }
    /// <summary>
    /// Name, Key and FullName change together so that key lookups match the new name. Scopes that
    /// already hold this symbol under its old key are not updated here.
    /// </summary>
    public void Rename(string newName, string newFullName)
    {
        name = newName;
        Key = SclSymbolKeyFactory.CreateKey(newName);
        FullName = newFullName;
    }

    public IEnumerable<ISclSymbol> GetAllSymbols()
    {
        // ToArray takes a snapshot, so the scope can change while the result is being enumerated.
        return NamedSymbols().OfType<ISclSymbol>().ToArray();
    }

    /// <summary>
    /// Creates a concrete symbol for this type using information about the
    /// current usage of the type.  This method does not mutate the existent
    /// type, and instead it returns a different object with all the concrete
    /// types specified to it.
    ///
    /// An type can be converted from <c>?T</c> to <c>System.String + "(str : ?T)" => ?U</c>
    /// given the information that <c>?T</c> is a string and <c>?U</c> is an int. The generated
    /// concrete type will be <c>System.String + "(str : String) => Int"</c>.
    /// </summary>
    /// <param name="concreteInfo">The concrete type to use while creating the symbol.</param>
    /// <param name="symbolResolver">The symbol resolver needed to search the new types.</param>
    /// <param name="parents">The set of known types that are invoking this.</param>
    /// <returns>A new object with the replacement of the concrete types replaced.</returns>
    public virtual ISclSymbol CreateConcreteSymbol(
        IDictionary<string, ISclTypeSymbol> concreteInfo,
        ISclSymbolResolver symbolResolver,
        IList<ISclTypeSymbol> parents)
    {
        // The base returns this same instance unchanged.
        return this;
    }
    
    /// <summary>
    /// Reverses the deferral made in WriteSymbolsToJson. Both ids are looked up in the context
    /// index, and the source object is cast to IScope, which throws if it is not a scope.
    /// </summary>
    internal static void ApplyScopeBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        var child = ctx.GetObjectFromIndex(objId);
        var symbol = (IScope)ctx.GetObjectFromIndex(sourceId);
        symbol.AddSymbol(child);
    }

    #region Serialization

    /// <summary>
    /// These names are shared by writing and reading. IsJsonPropertyName holds the object id.
    /// </summary>
    private const string IsTopJsonPropertyName = "IsTop",
        SymbolKindJsonPropertyName = "SymbolKind",
        SymbolsJsonPropertyName = "Symbols",
        IsJsonPropertyName = "Id";

    public void SerializeToJson(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        // Registering before writing makes any later call for the same object return at once, so
        // each object is written only once per context.
        var id = ctx.GetObjectId(this);
        if (ctx.IsAlreadySerialized(id))
        {
            return;
        }
        ctx.RegisterAsSerialized(id);
        
        writer.WriteStartObject();
        
        writer.WriteString("Kind", GetType().Name);
        writer.WriteString("Name", Name);
        writer.WriteNumber(IsJsonPropertyName, id);
        writer.WriteString("FullName", FullName);
        // IsTop is written only for ids the context marks as top level, so its absence means
        // false.
        if (ctx.IsTopLevelId(id))
        {
            writer.WriteBoolean(IsTopJsonPropertyName, true);
        }
        writer.WriteString("PackageName", PackageName);
        
        writer.WriteString("LibraryName", LibraryName);
        writer.WriteString("Origin", Origin.ToString());
        
        // SymbolKind is left out for Unknown, and reading then leaves Kind as it was.
        if (Kind != SclSymbolKind.Unknown)
        {
            writer.WriteString(SymbolKindJsonPropertyName, Kind.ToString());
        }

        // Subclass properties go after the base fields and before Symbols.
        SerializeExtendedJsonProperties(ref writer, ctx);
        
        WriteSymbolsToJson(writer, ctx, id);

        writer.WriteEndObject();
    }

    public void DeserializeFromJson(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        // The context-wide Origin is applied first, and an Origin property later in the object
        // still reassigns it.
        if (ctx.Origin is not null)
        {
            Origin = ctx.Origin.Value;
        }

        // Reads until the object's EndObject. Any token other than a property name is passed to
        // ThrowForUnexpectedToken.
        while (reader.Read())
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.EndObject:
                    return;
                case JsonTokenType.PropertyName:
                    ProcessScopeSymbolProperty(ref reader, ctx);
                    break;
                default:
                    ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
                    break;
            }
        }
    }
    
    private void WriteSymbolsToJson(Utf8JsonWriter writer, JsonSerializationContext ctx, int id)
    {
        // Symbols is written only when the scope has named symbols. When it is absent, reading
        // adds no children.
        if (NamedSymbols().Any())
        {
            writer.WritePropertyName(SymbolsJsonPropertyName);
            writer.WriteStartArray();
            
            // For example, child A already written as id 7 and child B not yet written as id 9
            // give "Symbols":[7], plus a back-patch from this scope's id to 9. B is also queued as
            // a dependency symbol.
            foreach (var symbol in GetAllSymbols())
            {
                var childId = ctx.GetObjectId(symbol);
                if (ctx.IsAlreadySerialized(childId))
                {
                    writer.WriteNumberValue(childId);
                    continue;
                }
                
                ctx.RegisterBackPatch(BackPatchActionNames.ScopeChild, id, childId);
                ctx.AddDependencySymbol(symbol);
            }
            
            writer.WriteEndArray();
        }
    }
    
    /// <summary>
    /// Each branch matches one property name and calls Read to reach the value before taking it.
    /// Names that no branch matches go to DeserializeExtendedJsonProperty.
    /// </summary>
    private void ProcessScopeSymbolProperty(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        if (reader.ValueTextEquals("Key") && reader.Read())
        {
            Key = SclSymbolKeyFactory.CreateKey(reader.GetString());
        }
        else if (reader.ValueTextEquals("FullName") && reader.Read())
        {
            FullName = reader.GetString();
        }
        else if (reader.ValueTextEquals("PackageName") && reader.Read())
        {
            PackageName = reader.GetString();
        }
        else if (reader.ValueTextEquals(SymbolKindJsonPropertyName) && reader.Read())
        {
            Kind = Enum.Parse<SclSymbolKind>(reader.GetString());
        }
        else if (reader.ValueTextEquals("LibraryName") && reader.Read())
        {
            LibraryName = reader.GetString();
        }
        else if (reader.ValueTextEquals(IsJsonPropertyName) && reader.Read())
        {
            // Registers this instance under its written id so that Symbols arrays and back-patches
            // can find it.
            ctx.AddObjectToIndex(reader.GetInt(), this);
        }
        else if (reader.ValueTextEquals(IsTopJsonPropertyName) && reader.Read())
        {
            if (reader.GetBoolean())
            {
                ctx.RegisterTopLevelObject(this);
            }
        }
        else if (reader.ValueTextEquals("Origin"))
        {
            reader.Skip();
            Origin = Enum.Parse<Origin>(reader.GetString());
        }
        else if (reader.ValueTextEquals(SymbolsJsonPropertyName))
        {
            LoadSymbolArray(ref reader, ctx);
        }
        else
        {
            DeserializeExtendedJsonProperty(ref reader, ctx);
        }
    }

    private void LoadSymbolArray(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        // Expects the array to open next and to hold only numbers. Each number is an id looked up
        // in the context index.
        if (!reader.Read() || reader.TokenType != JsonTokenType.StartArray)
        {
            ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
        }
        while (reader.Read())
        {
            if (reader.TokenType is JsonTokenType.EndArray)
            {
                break;
            }
            if (reader.TokenType is not JsonTokenType.Number)
            {
                ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
            }
            var index = reader.GetInt();
            var obj = ctx.GetObjectFromIndex(index);
            // An id with no object in the index adds nothing.
            if (obj is not null)
            {
                AddSymbol(obj);
            }
        }
    }

    /// <summary>
    /// Empty in the base. Overrides write their own properties here.
    /// </summary>
    protected virtual void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        
    }
    
    /// <summary>
    /// Reached for any property name the base does not handle. Subclasses check their own names
    /// first and fall back to this, which throws with the name.
    /// </summary>
    protected virtual void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        var name = reader.GetString();
        throw new InvalidOperationException($"Unexpected property contents reading symbol table JSON {name}");
    }
    
    #endregion
}
