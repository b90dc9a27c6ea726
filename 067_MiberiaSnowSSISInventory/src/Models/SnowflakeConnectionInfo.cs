/*
 * Holds the account, user, database, schema, warehouse and role for a Snowflake connection.
 */
namespace Miberia.Snow.SSISInventory.Models;

public class SnowflakeConnectionInfo
{
    public string Account { get; set; }
    public string User { get; set; }
    
    public string Database { get; set; }
    public string Schema { get; set; }
    public string Warehouse { get; set; }
    public string Role { get; set; }
}
