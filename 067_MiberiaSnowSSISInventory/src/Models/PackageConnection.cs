/*
 * Holds the name, type, connection string and summary of one connection, plus flags marking it as
 * a source or a destination.
 */
namespace Miberia.Snow.SSISInventory.Models;

public class PackageConnection
{
    public string Name { get; set; }
    public string ConnectionId { get; set; }
    public string RefID { get; set; }
    public string ConnectionType { get; set; }
    public string ConnectionString { get; set; }
    public string Summary { get; set; }
    public bool IsSource { get; set; }
    public bool IsDestination { get; set; }
}
