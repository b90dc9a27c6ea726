/*
 * Rebuilds Python symbols from the JSON form of a symbol table. Each symbol is an object whose
 * Kind property names its class. MainDispatchDeserialize reads tokens until it finds Kind, creates
 * the matching symbol type, lets that symbol read its own properties, and then checks that the
 * reader is on the object's EndObject. RestoreFromJsonStream fills a root scope from the top-level
 * array and ReadAndRegisterSymbolArray fills a given scope from a nested array. All of them share
 * one reader passed by ref, so where one call leaves the reader is where the next call starts.
 */
using System.Text.Json;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public static class PythonSymbolJsonHelper
{
    /// <summary>
    /// Structural tokens and other property names are passed over until a Kind property appears.
    /// The method returns after the first symbol it builds, or returns null if the input ends
    /// before any Kind is seen.
    /// </summary>
    public static object MainDispatchDeserialize(
        ref JsonReaderWrapper reader, Origin defaultOrigin, Repository repository)
    {
        while (reader.Read())
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.StartArray:
                    break;
                case JsonTokenType.EndArray:
                    break;
                case JsonTokenType.StartObject:
                    break;
                case JsonTokenType.EndObject:
                    break;
                case JsonTokenType.PropertyName:
                    if (reader.ValueTextEquals("Kind"))
                    {
                        // Skip moves from the property name to its value, a string holding the
                        // class name such as "PyClassSymbol".
                        reader.Skip();
                        var className = reader.GetString();
                        switch (className)
                        {
                            case nameof(PyImportedSymbol):
                            {
                                var symbol = new PyImportedSymbol();
                                symbol.DeserializeFromJson(ref reader, defaultOrigin);
                                ExpectEndOfObject(ref reader);
                                return symbol;
                            }
                            case nameof(PyVariableSymbol):
                            {
                                var symbol = new PyVariableSymbol();
                                symbol.DeserializeFromJson(ref reader, defaultOrigin);
                                ExpectEndOfObject(ref reader);
                                return symbol;
                            }
                            case nameof(PyFunctionSymbol):
                            {
                                // Function, module and class symbols need their name when
                                // constructed, so the token right after Kind must be the Name
                                // property. The symbol then reads its remaining properties with
                                // the repository available.
                                var symbol = new PyFunctionSymbol(
                                    GetMandatoryNameProperty(ref reader),
                                    repository);
                                symbol.DeserializeFromJson(ref reader, defaultOrigin, repository);
                                ExpectEndOfObject(ref reader);
                                return symbol;
                            }
                            case nameof(PyParameterSymbol):
                            {
                                var symbol = new PyParameterSymbol();
                                symbol.DeserializeFromJson(ref reader, defaultOrigin);
                                ExpectEndOfObject(ref reader);
                                return symbol;
                            }
                            case nameof(PyModuleSymbol):
                            {
                                var symbol = new PyModuleSymbol(
                                    GetMandatoryNameProperty(ref reader),
                                    repository);
                                symbol.DeserializeFromJson(ref reader, defaultOrigin, repository);
                                ExpectEndOfObject(ref reader);
                                return symbol;
                            }
                            case nameof(PyClassSymbol):
                            {
                                var symbol = new PyClassSymbol(
                                    GetMandatoryNameProperty(ref reader),
                                    repository);
                                symbol.DeserializeFromJson(ref reader, defaultOrigin, repository);
                                ExpectEndOfObject(ref reader);
                                return symbol;
                            }
                            case nameof(PyTypeParameterSymbol):
                            {
                                var symbol = new PyTypeParameterSymbol();
                                symbol.DeserializeFromJson(ref reader, defaultOrigin);
                                ExpectEndOfObject(ref reader);
                                return symbol;
                            }
                            default:
                                // An unknown Kind stops the whole load and puts the unexpected
                                // class name in the message.
                                throw new InvalidDataException(
                                    "Unexpected element class when reading symbols from JSON table:" +
                                    className);
                        }
                    }
                    break;
            }
        }

        return null;
    }

    internal static void ReadAndRegisterSymbolArray(
        ref JsonReaderWrapper reader,
        Scope scopeToAddTo,
        Origin defaultOrigin,
        Repository repository)
    {
        // The next token must open an array. Each element is dispatched and added to scopeToAddTo
        // until EndArray is reached, so an empty array adds nothing.
        if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
        {
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            {
                var symbol = (ISymbol)MainDispatchDeserialize(ref reader, defaultOrigin, repository);
                scopeToAddTo.AddSymbol(symbol);
            }

            return;
        }

        throw new InvalidOperationException("Unexpected symbol table symbols contents: " + reader.TokenType);
    }

    public static void RestoreFromJsonStream(
        IScope symbolResolverRootScope, Stream streamToReadFrom, Origin defaultOrigin, Repository repository)
    {
        var reader = new JsonReaderWrapper(streamToReadFrom);
        // The first token must open the top-level array; any other token is rejected with an
        // InvalidDataException.
        reader.Read();
        if (reader.TokenType != JsonTokenType.StartArray)
        {
            throw new InvalidDataException("Incorrect symbol table JSON file format");
        }

        while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
        {
            // Each element is cast to IPySymbol before it is added to the root scope, while the
            // nested array reader only needs ISymbol.
            var symbol = (IPySymbol)MainDispatchDeserialize(ref reader, defaultOrigin, repository);
            symbolResolverRootScope.AddSymbol(symbol);
        }
    }

    /// <summary>
    /// Reads exactly one token, which must be the Name property, then moves to its value. Any other
    /// token throws an InvalidOperationException that carries no message.
    /// </summary>
    private static string GetMandatoryNameProperty(ref JsonReaderWrapper reader)
    {
        if (reader.Read() && reader.ValueTextEquals("Name"))
        {
            reader.Skip();
            return reader.GetString();
        }

        throw new InvalidOperationException();
    }

    /// <summary>
    /// Reads nothing and only checks the current token, so each symbol's DeserializeFromJson must
    /// leave the reader on its closing EndObject.
    /// </summary>
    private static void ExpectEndOfObject(ref JsonReaderWrapper reader)
    {
        if (reader.TokenType != JsonTokenType.EndObject)
        {
            throw new InvalidOperationException(
                "unexpected end of symbol " + reader.TokenType);
        }
    }
}
