/*
 * Exposes Snowflake connection setup as two message handlers, "connectToDataSource" and
 * "connectAsyncToDataSource", each taking Credentials and answering with a
 * DataSourceOperationResult. Both route on DatabaseType: "Snowflake" goes to the shared
 * SnowflakeDataSource instance and any other value gets an Error result. Exceptions are turned
 * into Error results carrying their message, so a caller gets a reply object rather than a thrown
 * exception.
 */
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.SmaDataSource.helpers;
using Snowflake.SmaDataSource.interfaces;
using Snowflake.SmaDataSource.models;

namespace Snowflake.SmaDataSource
{
    public class DataSourceServer : ICgiServer
    {
        public string Prefix => "dataSource";

        /// <summary>
        /// Registers the blocking handler first, then the async one. A failure while registering
        /// the async handler is logged and swallowed, so the blocking handler stays available.
        /// </summary>
        public void SubscribeConnection(IExecutionConnection connection)
        {
            SubscribeConnectToDataSource(connection);
            SubscribeConnectAsyncToDataSource(connection);
        }

        private void SubscribeConnectToDataSource(IExecutionConnection connection)
        {
            connection.On<Credentials, DataSourceOperationResult>("connectToDataSource",
                (credentials) =>
                {
                    try
                    {
                        // The match is exact and case-sensitive. "snowflake" falls to default, and
                        // so does a null DatabaseType, which produces "Database type  is not
                        // supported" with an empty gap.
                        switch (credentials.DatabaseType)
                        {
                            case "Snowflake":
                                // GetInstance hands back one lazily created object, so connections
                                // opened here share its registry with every other GetInstance
                                // caller.
                                return SnowflakeDataSource.GetInstance().Connect(credentials);
                            default:
                                return new DataSourceOperationResult
                                {
                                    Status = enums.DataSourceConnectionStatus.Error.ToString(),
                                    Message = $"Database type {credentials.DatabaseType} is not supported"
                                };
                        }
                    }
                    catch (Exception ce)
                    {
                        // Also covers a null payload: reading DatabaseType throws, and that
                        // exception message becomes the result.
                        return new DataSourceOperationResult
                        {
                            Status = enums.DataSourceConnectionStatus.Error.ToString(),
                            Message = ce.Message
                        };
                    }
                });
        }

        private void SubscribeConnectAsyncToDataSource(IExecutionConnection connection)
        {
            // This try only guards the registration call; exceptions raised while a request is
            // handled are caught inside the lambda.
            try
            {
                // Subscribe to async connection request
                connection.OnAsync<Credentials, DataSourceOperationResult>(
                    "connectAsyncToDataSource",
                    async (credentials) =>
                    {
                        try
                        {
                            switch (credentials.DatabaseType)
                            {
                                case "Snowflake":
                                    return await SnowflakeDataSource.GetInstance().ConnectAsync(credentials);
                                default:
                                    return new DataSourceOperationResult
                                    {
                                        Status = enums.DataSourceConnectionStatus.Error.ToString(),
                                        Message = $"Database type {credentials.DatabaseType} is not supported"
                                    };
                            }
                        }
                        catch (Exception ex)
                        {
                            return new DataSourceOperationResult
                            {
                                Status = enums.DataSourceConnectionStatus.Error.ToString(),
                                Message = ex.Message
                            };
                        }

                    }
                );
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[WARNING] Failed to subscribe async handler for 'connectAsyncToDataSource': {ex.Message}");
            }
        }
    }
}
