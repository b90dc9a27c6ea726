/*
 * Migrates a version-1 JSON symbol document to version 2 by rewriting its root object, with
 * "schema_version" 2 written first and every other top-level property copied unchanged and in
 * order.
 */
using System;
using System.IO;
using System.Text.Json;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning.Updaters;

[Export(typeof(ISchemaUpdater))]
public class V1ToV2Updater : ISchemaUpdater
{
    public int SourceVersion => 1;
    public int TargetVersion => 2;
    public JsonDocument Update(JsonDocument jsonDocument)
    {
        try
        {
            var root = jsonDocument.RootElement;
            using var stream = new MemoryStream();
            using var writer = new Utf8JsonWriter(stream, new JsonWriterOptions
            {
                Indented = true
            });

            writer.WriteStartObject();
            writer.WriteNumber("schema_version", 2);

            foreach (var property in root.EnumerateObject())
            {
                // An existing schema_version is dropped, matched without regard to case, so the
                // new value is the only one.
                if (property.Name.Equals("schema_version", StringComparison.OrdinalIgnoreCase))
                    continue;

                writer.WritePropertyName(property.Name);
                property.Value.WriteTo(writer);
            }

            writer.WriteEndObject();
            writer.Flush();

            // Rewinding is needed because JsonDocument.Parse reads from the stream's current
            // position, which is at the end after writing.
            stream.Position = 0;
            return JsonDocument.Parse(stream);
        }
        catch (Exception ex)
        {
            // Errors are rethrown with both versions named, and SchemaUpdaterManager logs them and
            // stops the chain.
            throw new InvalidOperationException(
                $"Failed to update JSON from version {SourceVersion} to {TargetVersion}: {ex.Message}", ex);
        }
    }
}
