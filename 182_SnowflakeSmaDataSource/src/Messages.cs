/*
 * String names for the connect and async-connect messages.
 */
namespace Snowflake.SmaDataSource;

public static class Messages
{
    public const string ConnectToDataSource = "connectToDataSource";
    public const string ConnectAsyncToDataSource = "connectAsyncToDataSource";
}
