/*
 * Lists the states a data source connection can be in.
 */
namespace Snowflake.DataSource.enums;

public enum DataSourceConnectionStatus
{
    Disconnected,
    Connecting,
    Connected,
    Error
}
