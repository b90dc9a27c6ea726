/*
 * Base for Scala symbols that are repository items rather than scopes. Each carries a name with
 * its Key, full, library and package names, Origin and Kind. The constructor and Rename keep Key
 * built from the current name. SerializeToJson writes these fields once per context id.
 * DeserializeFromJson reads them back property by property and passes unknown names to
 * DeserializeExtendedJsonProperty, which subclasses override along with
 * SerializeExtendedJsonProperties.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[System.Diagnostics.DebuggerDisplay("{Name}")]
public class SclSymbol : RepositoryItem, ISclSymbol
{
    /// <summary>
    /// Backs the overridden Name. Rename and a Name property in JSON rewrite it together with Key.
    /// </summary>
    protected string name;

    public SclSymbol(string name, string fullName, string libraryName, string packageName, Origin origin)
        : base()
    {
        this.name = name;
        // Name reads the field assigned just above, so this must come after that assignment.
        Key = SclSymbolKeyFactory.CreateKey(Name);
        FullName = fullName;
        LibraryName = libraryName;
        PackageName = packageName;
        Origin = origin;
    }

    /// <summary>
    /// Leaves every field at its default for deserializers to fill.
    /// </summary>
    public SclSymbol() : base() { }

    public ISymbolKey Key { get; protected set; }

    /// <inheritdoc/>
    public virtual SclSymbolKind Kind { get; set; }

    /// <inheritdoc/>
    public override string Name => name;

    /// <inheritdoc/>
    public string FullName { get; set; }

    /// <inheritdoc/>
    public string LibraryName { get; protected set; }

    /// <inheritdoc/>
    public Origin Origin { get; protected set; }

    /// <inheritdoc/>
    public string PackageName { get; protected set; }

    /// <summary>
    /// Set only through Connect.
    /// </summary>
    protected Repository Repository { get; private set; }

    /// <inheritdoc/>
    public virtual void Connect(Repository repository)
    {
        this.Repository = repository;
    }

    /// <summary>
    /// Name, Key and FullName change together so that key lookups match the new name.
    /// </summary>
    public void Rename(string newName, string newFullName)
    {
        name = newName;
        Key = SclSymbolKeyFactory.CreateKey(newName);
        FullName = newFullName;
    }
    
    /// <inheritdoc/>
    public virtual ISclSymbol CreateConcreteSymbol(
        IDictionary<string, ISclTypeSymbol> concreteInfo,
        ISclSymbolResolver symbolResolver,
        IList<ISclTypeSymbol> parents)
    {
        // The base returns this same instance unchanged.
        return this;
    }

    protected override RepositoryItemBuilder CreateBuilder() => throw new NotImplementedException();

    #region Serialization

    private const string
        IsTopSymbolJsonPropertyName = "IsTop",
        SymbolKindJsonPropertyName = "SymbolKind",
        IsSymbolJsonPropertyName = "Id";
    
    public void SerializeToJson(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        // Registering before writing makes any later call for the same object return at once.
        var id = ctx.GetObjectId(this);
        if (ctx.IsAlreadySerialized(id))
        {
            return;
        }
        ctx.RegisterAsSerialized(id);


        writer.WriteStartObject();
        
        writer.WriteString("Kind", GetType().Name);
        writer.WriteString("Name", Name);
        writer.WriteNumber(IsSymbolJsonPropertyName, ctx.GetObjectId(this));
        writer.WriteString("FullName", FullName);
        writer.WriteString("PackageName", PackageName);
        writer.WriteString("LibraryName", LibraryName);
        writer.WriteString("Origin", Origin.ToString());
        
        // SymbolKind is left out for Unknown, and reading then leaves Kind as it was.
        if (Kind != SclSymbolKind.Unknown)
        {
            writer.WriteString(SymbolKindJsonPropertyName, Kind.ToString());
        }
        
        // IsTop is written only for ids the context marks as top level, so its absence means
        // false.
        if (ctx.IsTopLevelId(id))
        {
            writer.WriteBoolean(IsTopSymbolJsonPropertyName, true);
        }

        // Subclass properties are written last, just before the object closes.
        SerializeExtendedJsonProperties(ref writer, ctx);

        writer.WriteEndObject();
    }
    
    public void DeserializeFromJson(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        // The context-wide Origin is applied first, and an Origin property in the object reassigns
        // it.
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
                    ProcessSymbolProperty(ref reader, ctx);
                    break;
                default:
                    ScalaSymbolJsonHelper.ThrowForUnexpectedToken(reader.TokenType);
                    break;
            }
        }
    } 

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
        throw new InvalidOperationException($"Unexpected extended property element: {name}");
    }
    
    /// <summary>
    /// Each branch calls Read to reach the value before taking it. Properties are applied in the
    /// order they appear, so a Key that follows Name replaces the key built from Name, and a Name
    /// that follows Key replaces that Key.
    /// </summary>
    private void ProcessSymbolProperty(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        if (reader.ValueTextEquals("Key") && reader.Read())
        {
            Key = SclSymbolKeyFactory.CreateKey(reader.GetString());
        }
        else if (reader.ValueTextEquals("Name") && reader.Read())
        {
            name = reader.GetString();
            // Rebuilds Key from the name that was just read, so Key and Name stay in step.
            Key = SclSymbolKeyFactory.CreateKey(name);
        }
        else if (reader.ValueTextEquals(IsSymbolJsonPropertyName) && reader.Read())
        {
            // Registers this instance under its written id so that Symbols arrays and back-patches
            // can find it.
            ctx.AddObjectToIndex(reader.GetInt(), this);
        }
        else if (reader.ValueTextEquals(IsTopSymbolJsonPropertyName) && reader.Read())
        {
            if (reader.GetBoolean())
            {
                ctx.RegisterTopLevelObject(this);
            }
        }
        else if (reader.ValueTextEquals("FullName") && reader.Read())
        {
            FullName = reader.GetString();
        }
        else if (reader.ValueTextEquals("LibraryName") && reader.Read())
        {
            LibraryName = reader.GetString();
        }
        else if (reader.ValueTextEquals("PackageName") && reader.Read())
        {
            PackageName = reader.GetString();
        }
        else if (reader.ValueTextEquals(SymbolKindJsonPropertyName) && reader.Read())
        {
            Kind = Enum.Parse<SclSymbolKind>(reader.GetString());
        }
        else if (reader.ValueTextEquals("Origin") && reader.Read())
        {
            Origin = Enum.Parse<Origin>(reader.GetString());
        }
        else
        {
            DeserializeExtendedJsonProperty(ref reader, ctx);
        }
    }
    #endregion
}
