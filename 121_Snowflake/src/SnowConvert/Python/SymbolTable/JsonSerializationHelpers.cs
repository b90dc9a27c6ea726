/*
 * Reads and writes the JSON shapes used for symbol table data: flat string arrays, symbol keys
 * that are either one string or an array of key parts, and a scope's named symbols written as one
 * JSON array. Writing filters symbols by origin and hands each symbol's body to its own
 * SerializeToJson. Reading advances a shared reader wrapper passed by ref, so callers must leave
 * it just before the value to be read.
 */
using System.Text.Json;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public static class JsonSerializationHelpers
{
    internal static void WriteStringArray(ref Utf8JsonWriter writer, IList<string> stringCollection)
    {
        writer.WriteStartArray();
        foreach (var str in stringCollection)
        {
            writer.WriteStringValue(str);
        }

        writer.WriteEndArray();
    }

    /// <summary>
    /// When startArrayConsumed is true the caller has already read the StartArray token; otherwise
    /// the next token must be StartArray or an InvalidOperationException is thrown. Elements up to
    /// EndArray are each read as a string, so the reader ends on the EndArray token and an empty
    /// array gives an empty list.
    /// </summary>
    internal static List<string> ReadJsonArrayStringCollection(
        ref JsonReaderWrapper reader,
        bool startArrayConsumed = false)
    {
        var result = new List<string>();
        if (startArrayConsumed || (reader.Read() && reader.TokenType == JsonTokenType.StartArray))
        {
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            {
                result.Add(reader.GetString());
            }

            return result;
        }

        throw new InvalidOperationException("Unexpected symbol table symbol contents: " + reader.TokenType);
    }

    /// <summary>
    /// A key written as an array, for example ["a","b"], becomes a QualifiedSymbolKey with two
    /// SymbolKey parts; any other token is read as a string and becomes a PySymbolKey.
    /// </summary>
    internal static ISymbolKey ReadKey(ref JsonReaderWrapper reader)
    {
        if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
        {
            return new QualifiedSymbolKey(
                ReadJsonArrayStringCollection(ref reader, startArrayConsumed: true)
                    .Select(i => (ISymbolKey)new SymbolKey(i))
                    .ToList());
        }

        return new PySymbolKey(reader.GetString());
    }

    internal static void WriteScopeContents(string fileName, IScope scope, Origin originToFilter, bool indented = true)
    {
        // FileMode.Create replaces any existing file. The writer is disposed explicitly after the
        // array is written, which flushes its buffered output before the using statement closes
        // the stream.
        using var fileStream = new FileStream(fileName, FileMode.Create);
        var writer = new Utf8JsonWriter(fileStream, new JsonWriterOptions { Indented = indented });
        WriteScopeContents(ref writer, scope, originToFilter);
        writer.Dispose();
    }

    internal static void WriteScopeContents(ref Utf8JsonWriter writer, IScope scope, Origin originToFilter)
    {
        writer.WriteStartArray();

        // Only PySymbol and PyScopeSymbol entries whose Origin equals originToFilter are written.
        // Entries of those kinds with another origin are skipped silently, and any other symbol
        // type stops serialization with a NotSupportedException.
        foreach (var symbol in scope.NamedSymbols())
        {
            switch (symbol)
            {
                case PySymbol pySymbol:
                    if (pySymbol.Origin == originToFilter)
                    {
                        pySymbol.SerializeToJson(ref writer);
                    }

                    break;
                case PyScopeSymbol pyScopeSymbol:
                    if (pyScopeSymbol.Origin == originToFilter)
                    {
                        pyScopeSymbol.SerializeToJson(ref writer);
                    }

                    break;
                default:
                    throw new NotSupportedException(
                        $"Symbol in scope is not supported for JSON serialization: {symbol.GetType().Name}");
            }
        }

        writer.WriteEndArray();
    }
}
