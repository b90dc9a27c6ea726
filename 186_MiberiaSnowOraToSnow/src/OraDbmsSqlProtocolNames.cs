/*
 * Maps a package-qualified DBMS_SQL routine name to an OraDbmsSqlProtocolFacts value. The
 * constants hold the uppercase canonical names, and Classify checks the prefix before matching the
 * exact name.
 */
namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Canonical <c>DBMS_SQL</c> routine names (uppercase, package-qualified).
/// </summary>
public static class OraDbmsSqlProtocolNames
{
    /// <summary>
    /// The trailing dot means a name such as DBMS_SQLX.PARSE fails the prefix test.
    /// </summary>
    public const string PackagePrefix = "DBMS_SQL.";

    // Routine names.
    public const string OpenCursor = "DBMS_SQL.OPEN_CURSOR";
    public const string Parse = "DBMS_SQL.PARSE";
    public const string BindVariable = "DBMS_SQL.BIND_VARIABLE";
    public const string DefineColumn = "DBMS_SQL.DEFINE_COLUMN";
    public const string Execute = "DBMS_SQL.EXECUTE";
    public const string FetchRows = "DBMS_SQL.FETCH_ROWS";
    public const string ColumnValue = "DBMS_SQL.COLUMN_VALUE";
    public const string CloseCursor = "DBMS_SQL.CLOSE_CURSOR";
    public const string IsOpen = "DBMS_SQL.IS_OPEN";
    public const string ReturnResult = "DBMS_SQL.RETURN_RESULT";
    public const string Native = "DBMS_SQL.NATIVE";
    public const string V7 = "DBMS_SQL.V7";

    /// <summary>
    /// Exact-name classifier for package-qualified <c>DBMS_SQL</c> routine names.
    /// </summary>
    public static OraDbmsSqlProtocolFacts Classify(string name)
    {
        // Unqualified names such as PARSE fall into this branch and return None, not Unsupported.
        if (!name.StartsWith(PackagePrefix, System.StringComparison.OrdinalIgnoreCase))
        {
            return OraDbmsSqlProtocolFacts.None;
        }

        // Uppercasing makes the match case-insensitive, so dbms_sql.parse gives Parse, while a
        // prefixed but unlisted name such as DBMS_SQL.FOO gives Unsupported.
        return name.ToUpperInvariant() switch
        {
            OpenCursor => OraDbmsSqlProtocolFacts.OpenCursor,
            Parse => OraDbmsSqlProtocolFacts.Parse,
            BindVariable => OraDbmsSqlProtocolFacts.BindVariable,
            DefineColumn => OraDbmsSqlProtocolFacts.DefineColumn,
            Execute => OraDbmsSqlProtocolFacts.Execute,
            FetchRows => OraDbmsSqlProtocolFacts.FetchRows,
            ColumnValue => OraDbmsSqlProtocolFacts.ColumnValue,
            CloseCursor => OraDbmsSqlProtocolFacts.CloseCursor,
            IsOpen => OraDbmsSqlProtocolFacts.IsOpen,
            ReturnResult => OraDbmsSqlProtocolFacts.ReturnResult,
            Native => OraDbmsSqlProtocolFacts.Native,
            V7 => OraDbmsSqlProtocolFacts.V7,
            _ => OraDbmsSqlProtocolFacts.Unsupported,
        };
    }
}
