/*
 * Reads a JSON symbol file as a sequence of IData items. The whole stream is parsed and its schema
 * version detected. A document reporting a version below 1 goes through the updater manager; any
 * other is used as is. Each element of the root "SYMBOLS" array is then wrapped in a JsonData.
 * Because Read is an iterator, nothing is read or parsed until the caller starts enumerating.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Text.Json;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

[Export(typeof(IFileReader))]
public class JsonReader : IFileReader
{
    private readonly ISchemaVersionDetector versionDetector;
    private readonly ISchemaUpdaterManager updaterManager;

    [ImportingConstructor]
    public JsonReader(
        ISchemaVersionDetector versionDetector,
        ISchemaUpdaterManager updaterManager
    )
    {
        this.versionDetector = versionDetector;
        this.updaterManager = updaterManager;
    }

    public string Extension => ".json";

    public IEnumerable<IData> Read(StreamReader stream)
    {
        var jsonString = stream.ReadToEnd();
        using var jsonDocument = JsonDocument.Parse(jsonString);
        var detectedVersionNumber = versionDetector.DetectVersion(jsonDocument);
        var updatedDocument = detectedVersionNumber < 1
            ? updaterManager.UpdateToLatestVersion(jsonDocument, detectedVersionNumber)
            : jsonDocument;
        using var finalDocument = updatedDocument;
        var root = updatedDocument.RootElement;
        // A missing SYMBOLS property yields an empty sequence, while a SYMBOLS value that is not
        // an array makes EnumerateArray throw.
        if (root.TryGetProperty("SYMBOLS", out var symbols))
        {
            foreach (var item in symbols.EnumerateArray())
            {
                yield return new JsonData(item);
            }
        }
    }
}
