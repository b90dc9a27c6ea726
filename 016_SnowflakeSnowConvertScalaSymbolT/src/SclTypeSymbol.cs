/*
 * Abstract base for Scala type symbols that adds a scope kind, an access modifier, a list of
 * extended types and a flag for concrete instantiations of generics to SclScopeSymbol. Extended
 * types are written to JSON as object indices; a target not yet written is instead registered as a
 * TypeExtendedType back-patch and queued as a dependency, and ApplyTypeExtendBackpatch appends it
 * once both objects exist. Reading restores the same properties, resolving indices through the
 * deserialization context and passing unknown properties to the base class.
 */
using System.Text.Json;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Represent the base abstract class for a composite type symbol
/// </summary>
public abstract class SclTypeSymbol : SclScopeSymbol, ISclTypeSymbol, ISclConcreteSymbol
{
    /// <inheritdoc />
    public SclScopeKind ScopeKind { get; protected set; }

    /// <summary>
    /// Written to JSON only when not None, so after a parameterless restore a missing property
    /// leaves it None.
    /// </summary>
    public AccessModifier AccessModifier { get; protected set; }

    /// <summary>
    /// Symbols this type extends, held in a reference list bound to the Repository; null entries
    /// are allowed and serialize as JSON null.
    /// </summary>
    public SclListBaseRef ExtendTypes { get; protected set; }

    /// <summary>
    /// Marks a concrete instantiation of a generic type; GetConcreteTypeParams returns nothing
    /// without it.
    /// </summary>
    public bool IsConcreteFromGeneric { get; protected set; }

    /// <summary>
    /// Creates a type symbol
    /// </summary>
    /// <param name="name"></param>
    /// <param name="fullName"></param>
    /// <param name="libraryName"></param>
    /// <param name="packageName"></param>
    /// <param name="origin"></param>
    /// <param name="scopeKind"></param>
    /// <param name="accessModifier"></param>
    /// <param name="isConcreteFromGeneric"></param>
    protected SclTypeSymbol(
        string name,
        string fullName,
        string libraryName, string packageName,
        Origin origin,
        SclScopeKind scopeKind = SclScopeKind.Top,
        AccessModifier accessModifier = AccessModifier.Public,
        bool isConcreteFromGeneric = false)
        : base(name, fullName, libraryName, packageName, SclSymbolKind.Type, origin)
    {
        ScopeKind = scopeKind;
        AccessModifier = accessModifier;
        ExtendTypes = new SclListBaseRef(Repository);
        IsConcreteFromGeneric = isConcreteFromGeneric;
    }

    /// <summary>
    /// Name-only construction leaves ScopeKind, AccessModifier and IsConcreteFromGeneric at their
    /// type defaults.
    /// </summary>
    protected internal SclTypeSymbol(string name) : base(name)
    {
        this.ExtendTypes = new SclListBaseRef(Repository);
    }

    /// <summary>
    /// Parameterless constructor for JSON restore; ExtendTypes starts empty here.
    /// </summary>
    protected SclTypeSymbol()
    {
        this.ExtendTypes = new SclListBaseRef(Repository);
    }

    /// <summary>
    /// Returns an empty list unless IsConcreteFromGeneric; otherwise the child symbols named "_"
    /// are treated as argument slots, in GetAllSymbols order, and each one's type is resolved.
    /// Every such child must implement ISclSymbolWithType or the cast throws.
    /// </summary>
    public IList<ISclTypeSymbol> GetConcreteTypeParams(ISclSymbolResolver resolver)
    {
        var concreteParams = new List<ISclTypeSymbol>();
        if (IsConcreteFromGeneric)
        {
            var concreteTypes = GetAllSymbols()
                .Where(s => s.Name == "_")
                .Cast<ISclSymbolWithType>()
                .Select(x => x.ResolveType(resolver));

            concreteParams.AddRange(concreteTypes);
        }

        return concreteParams;
    }

    /// <summary>
    /// Handler for TypeExtendedType back-patches: sourceId is the type serialized earlier and objId
    /// the extended symbol written after it, which is appended to ExtendTypes; an index that does
    /// not resolve to an ISclSymbol throws.
    /// </summary>
    internal static void ApplyTypeExtendBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
    {
        // Cast without a check, so a source index that is not an SclTypeSymbol throws.
        var type = (SclTypeSymbol)ctx.GetObjectFromIndex(sourceId, false);;
        if (ctx.GetObjectFromIndex(objId, false) is ISclSymbol ownerScope)
        {
            type.ExtendTypes.Add(ownerScope);
        }
        else
        {
            throw new InvalidOperationException($"could not resolve type reference: {objId}");
        }
    }

    protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        base.SerializeExtendedJsonProperties(ref writer, ctx);
        // This symbol's own index is the source of any back-patch registered for its extended
        // types.
        var id = ctx.GetObjectId(this);

        if (AccessModifier != AccessModifier.None)
        {
            writer.WriteString(nameof(AccessModifier), AccessModifier.ToString());
        }

        WriteExtendedTypeArray(writer, ctx, id);

        // Top is the constructor default, so only other scope kinds are written.
        if (ScopeKind != SclScopeKind.Top)
        {
            writer.WriteString(nameof(ScopeKind), ScopeKind.ToString());
        }
    }

    protected override void DeserializeExtendedJsonProperty(
        ref JsonReaderWrapper reader,
        JsonDeserializationContext ctx)
    {
        // Each branch matches one property name; Enum.Parse throws on a value that names no
        // member.
        if (reader.ValueTextEquals(nameof(AccessModifier)))
        {
            // Skip is called before GetString so the value, not the property name, is read.
            reader.Skip();
            AccessModifier = Enum.Parse<AccessModifier>(reader.GetString());
        }
        else if(reader.ValueTextEquals(nameof(ScopeKind)))
        {
            reader.Skip();
            ScopeKind = Enum.Parse<SclScopeKind>(reader.GetString());
        }
        else if(reader.ValueTextEquals(nameof(ExtendTypes)))
        {
            ReadExtendTypesArray(ref reader, ctx);
        }
        else
        {
            // Unmatched names go to the base class so inherited properties still load.
            base.DeserializeExtendedJsonProperty(ref reader, ctx);
        }
    }

    private void ReadExtendTypesArray(ref JsonReaderWrapper reader,JsonDeserializationContext ctx)
    {
        // An array must follow the property name; any other token throws through the helper.
        if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
        {
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndArray)
                {
                    break;
                }
                // Each number is the index of a symbol already restored; targets deferred as
                // back-patches are absent here and are appended later by ApplyTypeExtendBackpatch.
                if (reader.TokenType == JsonTokenType.Number)
                {
                    var target = reader.GetInt();
                    if (ctx.GetObjectFromIndex(target, false) is ISclSymbol objInRef)
                    {
                        ExtendTypes.Add(objInRef);
                    }
                    else
                    {
                        ScalaSymbolJsonHelper.ThrowForIdNotFound(reader.GetInt());
                    }
                }
                else if (reader.TokenType != JsonTokenType.Null)
                {
                    // Nulls are skipped rather than restored, so null entries do not come back;
                    // any other token type throws.
                    ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
                }
            }
        }
        else
        {
            ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
        }
    }

    private void WriteExtendedTypeArray(Utf8JsonWriter writer, JsonSerializationContext ctx, int id)
    {
        // An empty list writes no property, which reading tolerates because every constructor
        // already creates an empty ExtendTypes.
        if (ExtendTypes.Count > 0)
        {
            writer.WritePropertyName(nameof(ExtendTypes));
            writer.WriteStartArray();
            foreach (var refItem in ExtendTypes)
            {
                if (refItem is not null)
                {
                    var targetId = ctx.GetObjectId(refItem);
                    // Targets already written are referenced inline by index.
                    if (ctx.IsAlreadySerialized(targetId))
                    {
                        writer.WriteNumberValue(targetId);
                    }
                    else
                    {
                        // Forward reference: nothing goes into the array; a back-patch from this
                        // id to the target is registered and the target is queued for
                        // serialization.
                        ctx.RegisterBackPatch(
                            BackPatchActionNames.TypeExtendedType,
                            id,
                            targetId);
                        ctx.AddDependencySymbol(refItem);
                    }
                }
                else
                {
                    // Null entries are kept as JSON null so the slot still appears in the array.
                    writer.WriteNullValue();
                }
            }
            writer.WriteEndArray();
        }
    }
}
