/*
 * Exposes one CSV row as symbol data by looking up each field through a header-name-to-column map
 * that every row of the same file shares, so a row holds only its split values. A CSV row never
 * has inner symbols and never requires an explicit schema.
 */
using System.Collections.Generic;
using System.Linq;
namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

public class CsvData(List<string> row, Dictionary<string,int> headers):IData
{
    public const char Separator = ',';
    private const string Name = "NAME";
    private const string SymbolType = "SYMBOLTYPE";
    private const string SchemaName = "SCHEMANAME";
    private const string DatabaseName = "DATABASENAME";
    
    private Dictionary<string, int> Headers { get;  } = headers;
    private List<string> Row { get; set; } = row;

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
        return false;
    }

    public IEnumerable<IData> GetInnerSymbolData()
    {
        yield break;
    }

    public string GetSymbolName()
    {
        Headers.TryGetValue(Name, out var nameIndex);
        return Row[nameIndex];
    }

    public string GetSymbolType()
    {
        Headers.TryGetValue(SymbolType, out var symbolTypeIndex);
        // Unlike GetSymbolName, a row too short to reach the SYMBOLTYPE column yields an empty
        // string instead of an index error.
        return symbolTypeIndex < Row.Count ? Row[symbolTypeIndex] : string.Empty;
    }
    
    /// <summary>
    /// A missing header or a short row gives an empty string: with headers NAME,SCHEMANAME and row
    /// "t", SCHEMANAME maps to index 1, which is not below the row's count of 1.
    /// </summary>
    public string GetValue(string key)
    {
        if (Headers.TryGetValue(key, out var index))
        {
            if(index >= Row.Count)
                return string.Empty;
            return Row[index];
        }

        return string.Empty;
    }
}
