namespace Miberia.Snow.SSISInventory.Models;

/// <summary>
/// Represents an SSIS Connection Manager definition.
/// </summary>
public class ConnectionManager
{
    /// <summary>
    /// Gets or sets the human-readable name of the connection manager.
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// Gets or sets the unique identifier (DTSID) of the connection manager.
    /// </summary>
    public string ConnectionId { get; set; }
    
    /// <summary>
    /// Gets or sets the type of connection (e.g., "OLEDB", "FLATFILE", "FILE").
    /// </summary>
    public string ConnectionType { get; set; }
    
    /// <summary>
    /// Gets or sets the raw connection string or path.
    /// For OLEDB/ADO.NET, this contains the full connection string.
    /// For FILE/FLATFILE, this contains the file path.
    /// </summary>
    public string ConnectionString { get; set; }
    
    /// <summary>
    /// Gets or sets the normalized file path extracted from FILE/FLATFILE connections.
    /// </summary>
    public string FilePath { get; set; }
}
