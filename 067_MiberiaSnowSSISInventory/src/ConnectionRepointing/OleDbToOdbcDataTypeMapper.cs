namespace Miberia.Snow.SSISInventory.ConnectionRepointing;

/// <summary>
/// Provides functionality to map from OLE DB data types to ODBC data types
/// </summary>
public static class OleDbToOdbcDataTypeMapper
{
    /// <summary>
    /// Mapping of OLE DB data types to ODBC data types with any needed adjustments
    /// </summary>
    public static readonly Dictionary<string, (string odbcDataType, Dictionary<string, string> attributes)> TypeMap = new()
    {
        ["r4"] = ("r8", new Dictionary<string, string>()),
        ["wstr"] = ("wstr", new Dictionary<string, string>()),
        ["i4"] = ("numeric", new Dictionary<string, string>
        {
            ["precision"] = "38" // Default covers all int types
        }),
        ["dbDate"] = ("dbDate", new Dictionary<string, string>()),
		["r8"] = ("r8", new Dictionary<string, string>()),

        ["numeric"] = ("numeric", new Dictionary<string, string>
        {
            ["precision"] = "38" // Default for numeric type, but try to avoid rounding problems
        })
    };
}
