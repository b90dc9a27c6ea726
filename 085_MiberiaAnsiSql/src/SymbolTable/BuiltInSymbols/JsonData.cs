/*
 * Exposes one JSON object as symbol data and reads its properties by exact, case-sensitive name,
 * so the JSON must use the upper-case keys declared here. Nested symbols come from an array whose
 * elements are each wrapped in their own JsonData, so a caller walks the tree by calling
 * GetInnerSymbolData again on each child.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

public class JsonData : IData
{
    private const string Name = "NAME";
    private const string SymbolType = "SYMBOLTYPE";
    private const string InnerSymbols = "INNERSYMBOLS";
    private const string SchemaName = "SCHEMANAME";
    private const string DatabaseName = "DATABASENAME";
    private const string RequireExplicitSchema = "REQUIREEXPLICITSCHEMA";
    public JsonData(JsonElement jsonObject)
    {
        JsonObject = jsonObject;
    }
    private JsonElement JsonObject { get; set; }
    public string GetSymbolName()
    {
        // GetProperty throws when NAME is absent, and GetString throws when the value is not a
        // string or null; there is no empty-string fallback as in GetValue.
        return JsonObject.GetProperty(Name).GetString();
    }

    public string GetSymbolSchema()
    {
        return GetValue(SchemaName);
    }

    public string GetSymbolDatabase()
    {
        return GetValue(DatabaseName);
    }
    public bool GetRequireExplicitSchema()
    {
        return GetBoolean(RequireExplicitSchema);
    }

    IEnumerable<IData> IData.GetInnerSymbolData()
    {
        var innerSymbols = new List<IData>();
        // A missing INNERSYMBOLS property yields no inner symbols, and a non-array value makes EnumerateArray
        // throw.
        if (!JsonObject.TryGetProperty(InnerSymbols, out var innerSymbolsJson))
            return innerSymbols;
        foreach (var jsonElement in innerSymbolsJson.EnumerateArray())
        {
            innerSymbols.Add(new JsonData(jsonElement));
        }
        return innerSymbols;
    }

    string IData.GetSymbolType()
    {
        // SYMBOLTYPE is required in the same way as NAME in GetSymbolName.
        return JsonObject.GetProperty(SymbolType).GetString();
    }

    public string GetValue(string key)
    {
        // ToString returns a string's text without quotes and other kinds as raw JSON text, so a
        // number 3 becomes "3".
        if(JsonObject.TryGetProperty(key, out var valueJsonElement))
            return valueJsonElement.ToString();
        return string.Empty;
    }

    private bool GetBoolean(string key)
    {
        // A missing key counts as false, while a value that is present but not a boolean makes
        // GetBoolean throw.
        return JsonObject.TryGetProperty(key, out var valueJsonElement) && valueJsonElement.GetBoolean();
    }
}
