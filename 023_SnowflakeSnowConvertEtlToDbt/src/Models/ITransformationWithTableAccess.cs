namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Shared shape of transformations that read from or write to a table, so they can be
/// treated uniformly.
/// </summary>
public interface ITransformationWithTableAccess
{
    /// <summary>
    /// Shared by readers and writers, so these properties are settable.
    /// </summary>
    string TableName { get; set; }
    string SchemaName { get; set; }
    /// <summary>
    /// Holds the raw access-mode string, such as "0" through "3" for OLE DB. How it is read depends
    /// on the concrete component.
    /// </summary>
    string AccessMode { get; set; }
    string SqlQuery { get; set; }
    bool UseTableNameAsFileName { get; set; }
}
