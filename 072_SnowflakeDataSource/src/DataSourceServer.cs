/*
 * Exposes the data source over the CGI adapter by registering two handlers on each connection, one
 * blocking and one async. Both take deserialized Credentials, send those whose DatabaseType is
 * "Snowflake" to the shared SnowflakeDataSource instance, and answer every other type with an
 * Error IpcResponse. Neither handler lets an exception escape; each one is turned into an Error
 * response carrying the exception message.
 */
using Miberia.Common.ElectronCGIAdapter;

using Snowflake.DataSource.models;
using Snowflake.DataSource.enums;

namespace Snowflake.DataSource
{
    public class DataSourceServer : ICgiServer
    {
        public string Prefix => "dataSource";

        public void SubscribeConnection(IExecutionConnection connection)
        {
            SubscribeConnectToDataSource(connection);
            SubscribeConnectAsyncToDataSource(connection);
        }

        private void SubscribeConnectToDataSource(IExecutionConnection connection)
        {
            // The comparison is exact and case-sensitive, so "snowflake" or a null DatabaseType
            // takes the error branch; a null type gives the message "Database type  is not
            // supported".
            connection.On<Credentials, IpcResponse>("connectToDataSource", credentials =>
            {
                try
                {
                    return credentials.DatabaseType == "Snowflake"
                        ? SnowflakeDataSource.GetInstance().Connect(credentials)
                        : new IpcResponse
                        {
                            Status = DataSourceConnectionStatus.Error.ToString(),
                            Message = $"Database type {credentials.DatabaseType} is not supported"
                        };
                }
                catch (Exception ce)
                {
                    // Reached only by what Connect lets escape, such as a failure while
                    // serializing the credentials before its own try block, or a failure in
                    // GetInstance.
                    return new IpcResponse
                    {
                        Status = DataSourceConnectionStatus.Error.ToString(),
                        Message = ce.Message
                    };
                }
            });
        }

        private void SubscribeConnectAsyncToDataSource(IExecutionConnection connection)
        {
            // An exception thrown while registering the handler is logged to standard error, so a
            // failed registration does not go unnoticed and the blocking handler stays usable.
            try
            {
                connection.OnAsync<Credentials, IpcResponse>("connectAsyncToDataSource", async credentials =>
                {
                    try
                    {
                        // Same routing as the blocking handler; only the Snowflake branch is
                        // awaited, and the error branch is built synchronously.
                        return credentials.DatabaseType == "Snowflake"
                            ? await (SnowflakeDataSource.GetInstance().ConnectAsync(credentials))
                            : new IpcResponse
                            {
                                Status = DataSourceConnectionStatus.Error.ToString(),
                                Message = $"Database type {credentials.DatabaseType} is not supported"
                            };
                    }
                    catch (Exception ex)
                    {
                        return new IpcResponse
                        {
                            Status = DataSourceConnectionStatus.Error.ToString(),
                            Message = ex.Message
                        };
                    }
                });
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"[WARNING] Failed to subscribe async handler for 'connectAsyncToDataSource': {ex.Message}");
            }
        }
    }
}
