/*
 * Writes a scope's named symbols to a JSON document and rebuilds symbols from one. The document is
 * an object holding a "Symbols" array and then a "BackPatchingOptions" object. On writing, each
 * accepted top-level symbol is followed in the array by the dependency symbols that a
 * JsonSerializationContext queued for it. On reading, the same layout is walked in that fixed
 * order: each array element is dispatched on its "Kind" property to a new symbol of the matching
 * class. Once the whole array is read, the backpatch entries are replayed, each linking a source
 * id to target ids through the JsonDeserializationContext.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

#nullable enable
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public static class ScalaSymbolJsonHelper
{
    /// <summary>
    /// Always throws. ExpectEndOfObject calls it when a symbol object does not stop on its closing
    /// brace.
    /// </summary>
    internal static void ThrowForUnexpectedToken(JsonTokenType tokenType)
    {
        throw new InvalidDataException($"Unexpected token reading symbol table JSON: {tokenType}");
    }

    internal static void ThrowForIdNotFound(int id)
    {
        throw new InvalidDataException($"Cannot resolve JSON id: {id}");
    }

    /// <summary>
    /// Every named symbol gets its id registered as top-level before anything is written, including
    /// symbols the origin filter later skips. Each accepted symbol is written and its queued
    /// dependencies are drained right after it, so they sit directly behind it in the array. The
    /// backpatch object comes last, so it reflects the context after all symbols and dependencies
    /// were serialized.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static void WriteScopeContents(ref Utf8JsonWriter writer, IScope scope, Origin? originToFilter = null)
    {
        var ctx = new JsonSerializationContext();

        ctx.RegisterTopLevelSymbols(scope.NamedSymbols().Select(symbol => ctx.GetObjectId(symbol)));

        writer.WriteStartObject();               // {

        writer.WritePropertyName("Symbols");
        writer.WriteStartArray();                    // [
        foreach (var symbol in scope.NamedSymbols())
        {
            switch (symbol)
            {
                case SclSymbol sclSymbol:
                    // With a filter, a symbol of another origin is skipped together with its
                    // dependencies. With no filter, every symbol is written.
                    if (originToFilter != null && sclSymbol.Origin != originToFilter)
                        continue;
                    sclSymbol.SerializeToJson(ref writer, ctx);
                    ProcessCurrentDependencies(ref writer, ctx);
                    break;
                case SclScopeSymbol scopeSymbol:
                    if (originToFilter != null && scopeSymbol.Origin != originToFilter)
                        continue;
                    scopeSymbol.SerializeToJson(ref writer, ctx);
                    ProcessCurrentDependencies(ref writer, ctx);
                    break;
                // Any other symbol type aborts the write, leaving the JSON object partially
                // written.
                default:
                    throw new NotSupportedException(
                        @"Symbol in scope is not supported for JSON serialization: " + symbol.GetType().Name);
            }
        }
        writer.WriteEndArray();                   // ]

        writer.WritePropertyName("BackPatchingOptions");
        WriteBackpatchingActions(ref writer, ctx);

        writer.WriteEndObject();                // }
    }

    /// <summary>
    /// Serializes queued dependency symbols until the context reports none pending. The check is
    /// repeated on each pass, so anything queued while a dependency is being written is drained
    /// here too. A dependency of any other type is removed from the queue and not written.
    /// </summary>
    internal static void ProcessCurrentDependencies(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        while (ctx.HasPendingDependencySymbols())
        {
            var dependencySymbol = ctx.GetAndRemoveCurrentDependencySymbol();

            switch (dependencySymbol)
            {
                case SclSymbol sclSymbol:
                    sclSymbol.SerializeToJson(ref writer, ctx);
                    break;
                case SclScopeSymbol scopeSymbol:
                    scopeSymbol.SerializeToJson(ref writer, ctx);
                    break;
            }
        }
    }




    /// <summary>
    /// The file is opened for reading and stays open until the restore returns. A missing file
    /// fails before any parsing starts.
    /// </summary>
    public static void RestoreFromJson(string fileName, SclSymbolTable symbolResolverRootScope, Repository repository, Origin? defaultOrigin = null)
    {
        using var jsonFile = new FileStream(fileName, FileMode.Open);
        RestoreFromJsonStream(symbolResolverRootScope, jsonFile, repository, defaultOrigin);
    }

    public static void RestoreFromJsonStream(SclSymbolTable symbolTable, Stream streamToReadFrom, Repository repository, Origin? defaultOrigin = null)
    {
        if (repository == null)
            throw new ArgumentNullException(nameof(repository));

        var rootScope = symbolTable.LoaderContext.SymbolResolver.RootScope;
        // The context carries the default origin, the resolver's root scope and the repository to
        // every symbol deserializer and backpatch step.
        var ctx = new JsonDeserializationContext(defaultOrigin, rootScope, repository);

        var reader = new JsonReaderWrapper(streamToReadFrom);
        // The document must open with an object in which Symbols comes first and
        // BackPatchingOptions second, which is the order WriteScopeContents produces. Backpatches
        // are applied only after the whole symbol array has been read.
        if (reader.Read() && reader.TokenType == JsonTokenType.StartObject)
        {
            ReadSymbolDefinitions(ref reader, ctx);
            ReadBackpatchingActions(ref reader, ctx);
        }
        else
        {
            throw new InvalidDataException("Incorrect symbol table JSON file format");
        }
    }

    /// <summary>
    /// Reads one symbol object. Braces and brackets are passed over, and the first property name
    /// must be "Kind", whose value names one of the handled symbol classes. Named kinds then need
    /// "Name" as the very next property, which goes into the constructor before SetRepository.
    /// DeserializeFromJson must leave the reader on the object's closing brace. Null comes back
    /// only when the input ends before any property.
    /// </summary>
    public static ISymbol? MainDispatchDeserialize(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        while (reader.Read())
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.PropertyName:
                    {
                        if (reader.ValueTextEquals("Kind"))
                        {
                            // After Skip the reader is expected to sit on the Kind value that
                            // GetString reads.
                            reader.Skip();
                            var className = reader.GetString();
                            switch (className)
                            {
                                case nameof(SclLambdaSymbol):
                                    {
                                        var newSymbol = new SclLambdaSymbol(GetMandatoryNameProperty(ref reader));
                                        newSymbol.SetRepository(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }
                                case nameof(SclClassSymbol):
                                    {
                                        var newSymbol = new SclClassSymbol(GetMandatoryNameProperty(ref reader));
                                        newSymbol.SetRepository(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }
                                case nameof(SclTypeAliasSymbol):
                                    {
                                        var newSymbol = new SclTypeAliasSymbol(GetMandatoryNameProperty(ref reader));
                                        newSymbol.SetRepository(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                case nameof(SclPackageSymbol):
                                    {
                                        var newSymbol = new SclPackageSymbol(GetMandatoryNameProperty(ref reader));
                                        newSymbol.SetRepository(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                case nameof(SclAliasSymbol):
                                    {
                                        // SclAliasSymbol, like SclParamSymbol, SclTypeParamSymbol,
                                        // SclValSymbol and SclVarSymbol, is built without a name
                                        // and attached with Connect, so all of its content comes
                                        // from DeserializeFromJson.
                                        var newSymbol = new SclAliasSymbol();
                                        newSymbol.Connect(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                case nameof(SclFunctionSymbol):
                                    {
                                        var newSymbol = new SclFunctionSymbol(GetMandatoryNameProperty(ref reader));
                                        newSymbol.SetRepository(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                case nameof(SclNotebookSymbol):
                                    {
                                        var newSymbol = new SclNotebookSymbol(GetMandatoryNameProperty(ref reader));
                                        newSymbol.SetRepository(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                case nameof(SclParamSymbol):
                                    {
                                        var newSymbol = new SclParamSymbol();
                                        newSymbol.Connect(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }
                                case nameof(SclTypeParamSymbol):
                                    {
                                        var newSymbol = new SclTypeParamSymbol();
                                        newSymbol.Connect(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                case nameof(SclUnresolvedSymbol):
                                    {
                                        var newSymbol = new SclUnresolvedSymbol(GetMandatoryNameProperty(ref reader));
                                        newSymbol.SetRepository(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }


                                case nameof(SclValSymbol):
                                    {
                                        var newSymbol = new SclValSymbol();
                                        newSymbol.Connect(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                case nameof(SclVarSymbol):
                                    {
                                        var newSymbol = new SclVarSymbol();
                                        newSymbol.Connect(ctx.Repository);
                                        newSymbol.DeserializeFromJson(ref reader, ctx);
                                        ExpectEndOfObject(ref reader);
                                        return newSymbol;
                                    }

                                default:
                                    throw new InvalidDataException(
                                        @"Unexpected element class when reading symbols from JSON table:" + className);
                            }
                        }

                        // Reached when the first property of the object is not Kind.
                        throw new InvalidDataException(@"Unexpected property " + reader.GetString());
                    }

                case JsonTokenType.StartObject:
                    break;
                case JsonTokenType.EndObject:
                    break;
                case JsonTokenType.StartArray:
                    break;
                case JsonTokenType.EndArray:
                    break;
            }
        }

        return null;
    }

    /// <summary>
    /// Creates or truncates the file and writes the scope, indented unless told otherwise.
    /// Disposing the writer flushes its buffered JSON into the stream before the using block closes
    /// the file. Without that, the file could be left empty or incomplete.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static void WriteScopeContents(
        string fileName, 
        IScope scope, 
        Origin? originToFilter = null, 
        bool indented=true)
    {
        using var jsonFile = new FileStream(fileName, FileMode.Create);
        var writer = new Utf8JsonWriter(jsonFile, new JsonWriterOptions() { Indented = indented });
        WriteScopeContents(ref writer, scope, originToFilter);
        writer.Dispose();

    }

    private static bool IsPropertyWithName(ref JsonReaderWrapper reader, string propName)
    {
        return reader.TokenType == JsonTokenType.PropertyName && reader.ValueTextEquals(propName);
    }

    /// <summary>
    /// Advances one token and reports whether that token is the named property. The token is
    /// consumed either way.
    /// </summary>
    private static bool ReadPropertyWithName(ref JsonReaderWrapper reader, string propName)
    {
        return reader.Read() && IsPropertyWithName(ref reader, propName);
    }

    /// <summary>
    /// Expects BackPatchingOptions followed by an object whose properties are action names. For
    /// {"ScopeChild": {"3": [5, 7]}}, the loop reads ScopeChild, source 3 is parsed, and the action
    /// is applied to (3, 5) and then to (3, 7). A missing property or a value that is not an object
    /// throws InvalidDataException.
    /// </summary>
    private static void ReadBackpatchingActions(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        if (ReadPropertyWithName(ref reader, "BackPatchingOptions"))
        {
            if(reader.Read() && reader.TokenType == JsonTokenType.StartObject)
            {
                while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
                {
                    ReadAndApplyBackpatch(ref reader, ctx);
                }
            }

            else
            {
                throw new InvalidDataException("Incorrect symbol table JSON file format");
            }

        }

        else
        {
            ThrowInvalidJsonSymbolFileError();
        }
    }

    /// <summary>
    /// Each loop pass reads an element's opening brace and hands over to MainDispatchDeserialize,
    /// which consumes up to that element's closing brace. The next Read then lands on the next
    /// element or on the closing bracket.
    /// </summary>
    private static void ReadSymbolDefinitions(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        if (ReadPropertyWithName(ref reader, "Symbols"))
        {
            if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
            {
                while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
                {
                    MainDispatchDeserialize(ref reader, ctx);
                }
            }
            else
            {
                ThrowInvalidJsonSymbolFileError();
            }
        }
    }

    private static void ThrowInvalidJsonSymbolFileError()
    {
        throw new InvalidDataException("Incorrect symbol table JSON file format");
    }

    /// <summary>
    /// The reader sits on a property name that must parse as a BackPatchActionNames value, matched
    /// case-sensitively. If the value after it is not an object, no targets are loaded for that
    /// action.
    /// </summary>
    private static void ReadAndApplyBackpatch(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
    {
        if (reader.TokenType == JsonTokenType.PropertyName && 
            Enum.TryParse<BackPatchActionNames>(reader.GetString(), out var backpatchAction))
        {
            if(reader.Read() && reader.TokenType == JsonTokenType.StartObject)
            {
                LoadSourceAndTargetsForBackpatchAction(ref reader, ctx, backpatchAction);
            }
        }

        else
        {
            ThrowInvalidJsonSymbolFileError();
        }
    }


    /// <summary>
    /// Each property name inside an action object is a source id in decimal text. A name that does
    /// not parse as an int throws.
    /// </summary>
    private static void LoadSourceAndTargetsForBackpatchAction(ref JsonReaderWrapper reader, JsonDeserializationContext ctx, BackPatchActionNames backpatchAction)
    {
        while(reader.Read() && reader.TokenType != JsonTokenType.EndObject)
        {
            if(reader.TokenType == JsonTokenType.PropertyName && int.TryParse(reader.GetString(), out var sourceid))
            {
                LoadTargetIdsForBackpatchAction(ref reader, ctx, backpatchAction, sourceid);
            }
            else
            {
                ThrowInvalidJsonSymbolFileError();
            }
        }
    }

    /// <summary>
    /// Each number in the source's array is applied at once, in array order. A missing array or an
    /// element that is not a number throws.
    /// </summary>
    private static void LoadTargetIdsForBackpatchAction(ref JsonReaderWrapper reader, JsonDeserializationContext ctx, BackPatchActionNames backpatchAction, int sourceId)
    {
        if(reader.Read() && reader.TokenType == JsonTokenType.StartArray)
        {
            while(reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            {
                if(reader.TokenType == JsonTokenType.Number)
                {
                    ApplyBackpatch(backpatchAction, sourceId, reader.GetInt(), ctx);
                }

                else
                {
                    ThrowInvalidJsonSymbolFileError();
                }
            }
        }

        else
        {
            ThrowInvalidJsonSymbolFileError();
        }
    }


    /// <summary>
    /// Routes one source and target pair to the static backpatch method of the class that owns that
    /// link kind. An action value not listed here is parsed and then has no effect.
    /// </summary>
    private static void ApplyBackpatch(BackPatchActionNames backpatchAction, int sourceId, int objId, JsonDeserializationContext ctx)
    {
        switch (backpatchAction)
        {
            case BackPatchActionNames.ScopeChild:
                SclScopeSymbol.ApplyScopeBackpatch(sourceId, objId, ctx);
                break;
            case BackPatchActionNames.ClassReferencedType:
                SclClassSymbol.ApplyClassTypeRefBackpatch(sourceId, objId, ctx);
                break;
            case BackPatchActionNames.FunctionParameterType:
                SclFunctionSymbol.ApplyFunctionParameterTypeJsonBackpatch(sourceId, objId, ctx);
                break;
            case BackPatchActionNames.LambdaParamType:
                SclLambdaSymbol.ApplyLambdaParameterJsonBackpatch(sourceId, objId, ctx);
                break;
            case BackPatchActionNames.LambdaReturnType:
                SclLambdaSymbol.ApplyLambdaReturnTypeBackpatch(sourceId, objId, ctx);
                break;
            case BackPatchActionNames.ParamReferencedType:
                SclParamSymbol.ApplyParamTypeJsonBackpatch(sourceId, objId, ctx);
                break;
            case BackPatchActionNames.TypeExtendedType:
                SclTypeSymbol.ApplyTypeExtendBackpatch(sourceId, objId, ctx);
                break;

            case BackPatchActionNames.TypeAliasReferencedType:
                SclTypeAliasSymbol.ApplyTypeAliasReferenceBackpatch(sourceId, objId, ctx);
                break;

            case BackPatchActionNames.TypeParamBoundaryType:
                SclTypeParamSymbol.ApplyTypeParamBoundaryJsonBackpatch(sourceId, objId, ctx);
                break;
            case BackPatchActionNames.TypeParamConcreteType:
                SclTypeParamSymbol.ApplyTypeParamConcreteTypeJsonBackpatch(sourceId, objId, ctx);
                break;
               

        }
    }
     


    /// <summary>
    /// Reads the next token, which must be the Name property, and returns its value. A missing Name
    /// raises InvalidOperationException rather than the InvalidDataException used for other format
    /// errors.
    /// </summary>
    private static string GetMandatoryNameProperty(ref JsonReaderWrapper reader)
    {
        if (reader.Read() && reader.ValueTextEquals("Name"))
        {
            reader.Skip();
            return reader.GetString()!;
        }
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Checks the current token without reading, so a symbol's DeserializeFromJson must stop
    /// exactly on its closing brace.
    /// </summary>
    private static void ExpectEndOfObject(ref JsonReaderWrapper reader)
    {
        if (reader.TokenType != JsonTokenType.EndObject)
            ThrowForUnexpectedToken(reader.TokenType);
    }


    /// <summary>
    /// Writes nested objects in the order action name, then source id as a property name, then an
    /// array of target ids. ScopeChild with source 3 and targets 5 and 7 becomes
    /// {"ScopeChild":{"3":[5,7]}}. Both names are written with ToString, so Enum.TryParse and
    /// int.TryParse can read them back.
    /// </summary>
    private static void WriteBackpatchingActions(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
    {
        writer.WriteStartObject();

        foreach(var backpatchAction in ctx.GetBackpatchinActions())
        {
            writer.WritePropertyName(backpatchAction.Key.ToString());
            writer.WriteStartObject();
            foreach(var patchAssignment in backpatchAction.Value)
            {
                writer.WritePropertyName(patchAssignment.Key.ToString());
                writer.WriteStartArray();
                foreach (var patchValue in patchAssignment.Value)
                {
                    writer.WriteNumberValue(patchValue);
                }

                writer.WriteEndArray();

            }
            writer.WriteEndObject();
        }
        writer.WriteEndObject();

    }

}
