/*
 * Connection states; Disconnected is value 0 and the default.
 */
namespace Snowflake.SmaDataSource.enums;

public enum DataSourceConnectionStatus
{
    Disconnected,
    Connecting,
    Connected,
    Error
} 
