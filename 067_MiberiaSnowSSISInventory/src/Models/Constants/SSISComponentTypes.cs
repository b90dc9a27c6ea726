namespace Miberia.Snow.SSISInventory.Models.Constants;

/// <summary>
/// Contains constants for SSIS Component types.
/// </summary>
public static class SSISComponentTypes
{
    /// <summary>
    /// Data flow task.
    /// </summary>
    public const string Pipeline = "Microsoft.Pipeline";

    /// <summary>
    /// SQL task.
    /// </summary>
    public const string ExecuteSQLTask = "Microsoft.ExecuteSQLTask";

    /// <summary>
    /// Derived column.
    /// </summary>
    public const string DerivedColumn = "Microsoft.DerivedColumn";

    /// <summary>
    /// Data convert.
    /// </summary>
    public const string DataConvert = "Microsoft.DataConvert";

    /// <summary>
    /// OLE DB Source.
    /// </summary>
    public const string OleDbSource = "Microsoft.OleDbSource";

    /// <summary>
    /// OLE DB Destination.
    /// </summary>
    public const string OleDbDestination = "Microsoft.OleDbDestination";

    /// <summary>
    /// Flat file source.
    /// </summary>
    public const string FlatFileSource = "Microsoft.FlatFileSource";

    /// <summary>
    /// Flat file destination.
    /// </summary>
    public const string FlatFileDestination = "Microsoft.FlatFileDestination";

    /// <summary>
    /// Script component.
    /// </summary>
    public const string Script = "Microsoft.ScriptComponent";
    /// <summary>
    /// Lookup component.
    /// </summary>
    public const string Lookup = "Microsoft.Lookup";
    /// <summary>
    /// ODBC source.
    /// </summary>
    public const string OdbcSource = "Microsoft.SSISODBCSrc";

    /// <summary>
    /// ODBC destination.
    /// </summary>
    public const string OdbcDestination = "Microsoft.SSISODBCDst";

    /// <summary>
    /// The casing here, OLEDBCommand, differs from OleDbSource and OleDbDestination; the constants
    /// hold the exact text compared, so it must not be normalised.
    /// </summary>
    public const string OleDbCommand = "Microsoft.OLEDBCommand";
}
