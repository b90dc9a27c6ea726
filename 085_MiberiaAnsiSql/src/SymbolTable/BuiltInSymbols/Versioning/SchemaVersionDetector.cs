/*
 * Reads the root "schema_version" property as a whole number or as a numeric string such as "2";
 * any other value, or no such property, counts as version 1.
 */
using System.Text.Json;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning;

[Export(typeof(ISchemaVersionDetector))]
public class SchemaVersionDetector : ISchemaVersionDetector
{   
    public int DetectVersion(JsonDocument jsonDocument)
    {
        var element = jsonDocument.RootElement;

        // Check for explicit schema_version field
        if (element.TryGetProperty("schema_version", out var versionElement))
        {
            // TryGetInt32 fails for fractions such as 2.5 and for values outside the int range,
            // and these fall back to 1.
            if (versionElement.ValueKind == JsonValueKind.Number && versionElement.TryGetInt32(out var intVersion))
            {
                return intVersion;
            }
            else if (versionElement.ValueKind == JsonValueKind.String &&
                     int.TryParse(versionElement.GetString(), out var strVersion))
            {
                return strVersion;
            }
        }
        // No schema_version means version 1
        return 1; 
    }
}
