namespace Snowflake.DataSource;

/// <summary>
/// Contains message constants used for inter-process communication and data source operations
/// </summary>
public static class Messages
{
    /// <summary>
    /// Gets the message constant for connecting to a data source
    /// </summary>
    public const string ConnectToDataSource = "connectToDataSource";

    /// <summary>
    /// Gets the message constant for asynchronously connecting to a data source
    /// </summary>
    public const string ConnectAsyncToDataSource = "connectAsyncToDataSource";
}
