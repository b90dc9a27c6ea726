using Snowflake.DataSource.models;

namespace Snowflake.DataSource.interfaces;

/// <summary>
///     Defines the contract for data source implementations, providing methods for connecting
///     and executing queries synchronously and asynchronously.
/// </summary>
public interface IDataSource
{
    /// <summary>
    ///     Connect to data source
    /// </summary>
    /// <param name="credentials">Data source credentials used to connect to a database</param>
    /// <returns>An IpcResponse object containing the result of the operation</returns>
    IpcResponse Connect(ICredentials credentials);

    /// <summary>
    ///     Connect to the data source asynchronously
    /// </summary>
    /// <param name="credentials">Data source credentials used to connect to a database</param>
    /// <returns>
    ///     A task that represents the asynchronous operation. The task result contains an IpcResponse
    ///     indicating the connection outcome, including success or failure status and any error messages.
    /// </returns>
    Task<IpcResponse> ConnectAsync(ICredentials credentials);

    /// <summary>
    ///     Executes a query against the database using the specified connection
    /// </summary>
    /// <param name="query">The SQL query string to execute</param>
    /// <param name="connectionId">The unique identifier of the database connection to use</param>
    /// <param name="parameters">Optional list of parameters to use in the query execution</param>
    /// <returns>Task with <see cref="IpcResponse" />.</returns>
    Task<IpcResponse> ExecuteQuery(string query, Guid connectionId, List<string>? parameters = null);
}
