/*
 * Keeps a registry of open Snowflake connections and runs commands on them by connection id.
 * Connect and ConnectAsync serialize the credentials to JSON and either reuse a live connection
 * already stored under that string or replace a stale one. They then open a new
 * SnowflakeDbConnection, store it and hand back a Guid. Every later call (queries, stored
 * procedures, transactions, connection details) resolves that Guid to the credentials key, then to
 * the stored entry, and probes the connection with SELECT 1 before use. Outcomes come back as
 * IpcResponse objects with a Connected or Error status, except where the transaction methods and
 * parameter setup in the reader overload of ExecuteQuery let exceptions through.
 */
#nullable enable
using Snowflake.Data.Client;
using Snowflake.SmaDataSource.helpers;
using Snowflake.SmaDataSource.interfaces;
using Snowflake.SmaDataSource.models;
using System.Data;
using System.Data.Common;
using System.Text.Json;

namespace Snowflake.SmaDataSource
{
    public class SnowflakeDataSource : IDataSource
    {
        /// <summary>
        /// Keyed by the JSON form of the credentials. Each value holds "connection_id" (Guid),
        /// "credentials" (Credentials) and "connection" (SnowflakeDbConnection), as built in
        /// StoreActiveConnection.
        /// </summary>
        protected readonly Dictionary<string, Dictionary<string, object>> ActiveConnections = new Dictionary<string, Dictionary<string, object>>();
        /// <summary>
        /// Reverse index from the Guid handed to callers to the key in ActiveConnections. Entries
        /// are added together with the main map and cleared together by RemoveActiveConnection.
        /// </summary>
        protected readonly Dictionary<Guid, string> ActiveConnectionStrings = new Dictionary<Guid, string>();
        private static SnowflakeDataSource? _instance;
        public SnowflakeDataSource()
        {
        }

        /// <summary>
        /// Lazily creates the shared instance on first call and returns the same object afterwards.
        /// The public constructor still allows separate instances, each with its own registries.
        /// </summary>
        public static SnowflakeDataSource GetInstance()
        {
            if (_instance == null)
            {
                _instance = new SnowflakeDataSource();
            }
            return _instance;
        }

        public DataSourceOperationResult Connect(ICredentials credentials)
        {
            var sfCredentials = credentials as Credentials;
            // Serializes every public property, including Password and Pat, so credentials that
            // differ in any field, even just the role, get separate entries. A null sfCredentials
            // serializes to the text null.
            var credentialsString = JsonSerializer.Serialize(sfCredentials);
            // Drawn before any check. It is only used if a new connection is stored; a reused
            // connection answers with its stored id instead.
            Guid connectionId = Guid.NewGuid();
            try
            {
                // The null check comes after serialization, so an ICredentials that is not
                // Credentials is rejected here with Invalid Credentials.
                if (sfCredentials == null)
                {
                    return InvalidCredentialsResponse();
                }
                if (ActiveConnections.TryGetValue(credentialsString, out var value))
                {
                    // Entries written by StoreActiveConnection hold a SnowflakeDbConnection here.
                    // A missing "connection" key throws and lands in the catch, which drops the
                    // entry.
                    if (value["connection"] is not SnowflakeDbConnection existingConnection)
                    {
                        return InvalidCredentialsResponse();
                    }

                    // Reuse needs both the driver state and a successful SELECT 1 round trip; the
                    // probe is waited on synchronously through Result.
                    if (existingConnection.State == System.Data.ConnectionState.Open
                        && IsConnectionValidAsync(existingConnection).Result.Item1)
                    {
                        // The stored id is a Guid whose text form parses back, so a live entry
                        // returns here with the id first issued for these credentials.
                        if (value.TryGetValue("connection_id", out object? existingConnectionId)
                            && Guid.TryParse(existingConnectionId.ToString(), out var existingGuid))
                        {
                            return ConnectionAlreadyOpenResponse(existingGuid);
                        }

                    }

                    // Clears the entry under this credentials key and its stored id so the Add in
                    // StoreActiveConnection does not throw on a duplicate key, then releases the old session.
                    RemoveActiveConnection(credentialsString, connectionId);
                    existingConnection.Dispose();
                }

                var connection = new SnowflakeDbConnection
                {
                    ConnectionString = GetConnectionString(sfCredentials)
                };

                // Open runs before StoreActiveConnection, so a login failure never leaves an
                // entry; the catch then only clears this key and the unused new id.
                connection.Open();
                StoreActiveConnection(credentialsString, connectionId, sfCredentials, connection);
                // GetConnectionResponse probes again and undoes the store if the fresh connection
                // fails the check.
                return GetConnectionResponse(connection, credentialsString, connectionId);
            }
            catch (Exception ex)
            {
                // Clears anything stored under this key, so an error after StoreActiveConnection
                // does not leave a half-registered connection behind.
                RemoveActiveConnection(credentialsString, connectionId);
                return ConnectionErrorResponse(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as Connect, with an awaited open and dispose; the existing-connection probe
        /// still blocks on Result.
        /// </summary>
        public async Task<DataSourceOperationResult> ConnectAsync(ICredentials credentials)
        {
            // Declared outside the try so the catch can close a connection that was created but
            // then failed to open or validate.
            SnowflakeDbConnection? connection = null;
            var sfCredentials = credentials as Credentials;
            var credentialsString = JsonSerializer.Serialize(sfCredentials);
            Guid connectionId = Guid.NewGuid();
            try
            {
                if (sfCredentials == null)
                {
                    return InvalidCredentialsResponse();
                }

                if (ActiveConnections.TryGetValue(credentialsString, out var value))
                {
                    if (value["connection"] is not SnowflakeDbConnection existingConnection)
                    {
                        return InvalidCredentialsResponse();
                    }

                    if (existingConnection.State == System.Data.ConnectionState.Open
                        && IsConnectionValidAsync(existingConnection).Result.Item1)
                    {
                        if (value.TryGetValue("connection_id", out object? existingConnectionId)
                            && Guid.TryParse(existingConnectionId.ToString(), out var existingGuid))
                        {
                            return ConnectionAlreadyOpenResponse(existingGuid);
                        }

                    }

                    // As in Connect, clears the stale entry and its id so the later Add does not
                    // meet a duplicate key, then releases the old session asynchronously.
                    RemoveActiveConnection(credentialsString, connectionId);
                    await existingConnection.DisposeAsync();
                }

                connection = new SnowflakeDbConnection
                {
                    ConnectionString = GetConnectionString(sfCredentials)
                };

                await connection.OpenAsync();
                StoreActiveConnection(credentialsString, connectionId, sfCredentials, connection);
                return GetConnectionResponse(connection, credentialsString, connectionId);

            }
            catch (Exception ex)
            {
                if (connection != null)
                {
                    // Closes rather than disposes; RemoveActiveConnection then drops the registry
                    // entry if the store had already happened.
                    await connection.CloseAsync();
                }

                RemoveActiveConnection(credentialsString, connectionId);
                return ConnectionErrorResponse(ex.Message);
            }

        }

        /// <summary>
        /// Runs spCall as a reader and returns each row as a column-name-to-value dictionary in
        /// Data. A result with no rows gives an empty array, not null. Each StoredProcedureParam
        /// supplies name, value and DbType.
        /// </summary>
        public async Task<IpcResponse> ExecuteStoredProcedure(string spCall, Guid connectionId, List<StoredProcedureParam>? parameters = null)
        {
            var result = new List<Dictionary<string, object>>();
            try
            {
                // The same three-step gate opens each per-id method: a non-empty registry, the id
                // mapping to a credentials key, and that key still having an entry.
                if (ActiveConnections.Count <= 0
                    || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                    || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
                {
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Error.ToString(),
                        message: "No active connection found.");
                }

                var connection = activeConnection["connection"] as SnowflakeDbConnection;
                // The probe runs before the null check but accepts null, returning false with
                // "Connection is not open.", which is then appended to the caller's message.
                var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

                if (connection == null || connection.State != System.Data.ConnectionState.Open || !isValidConnection)
                {
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Error.ToString(),
                        message: "Invalid or closed connection. " + connectionErrorMessage);
                }

                var cmd = connection.CreateCommand();
                try
                {
                    cmd.CommandText = spCall;
                    
                    if (parameters != null)
                    {
                        foreach (var p in parameters)
                        {
                            var dbParam = cmd.CreateParameter();
                            dbParam.ParameterName = p.ParameterName;
                            dbParam.Value = p.Value;
                            dbParam.DbType = p.DbType;
                            cmd.Parameters.Add(dbParam);
                        }
                    }

                    // Rows are read with synchronous Read inside the async method; the reader is
                    // disposed before the command in finally.
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        while (reader.Read())
                        {
                            var row = new Dictionary<string, object>();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string columnName = reader.GetName(i);
                                // DBNull becomes null. A repeated column name overwrites the
                                // earlier value in the row, so only the last such column survives.
                                object? fieldValue = reader.IsDBNull(i) ? null : reader.GetValue(i);
                                row[columnName] = fieldValue!;
                            }
                            result.Add(row);
                        }
                    }
                }
                finally
                {
                    if (cmd != null)
                    {
                        await cmd.DisposeAsync();
                    }
                }
                
            }
            catch (Exception ex)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: ex.Message);
            }

            // Success reports status Connected, the same value the connect calls use, with the
            // fixed message shown.
            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Connected.ToString(),
                message: "Query executed successfully.",
                data: result.ToArray());
        }


        /// <summary>
        /// Starts a transaction on the id's connection and returns the DbTransaction object itself
        /// in Data[0]["transaction"]. Nothing keeps it in the registry, so the caller must pass it
        /// back to CommitTransaction or RollbackTransaction. Driver exceptions here are not caught.
        /// </summary>
        public async Task<IpcResponse> BeginTransaction(Guid connectionId)
        {
            if (ActiveConnections.Count <= 0
                    || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                    || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "No active connection found.");
            }

            var connection = activeConnection["connection"] as SnowflakeDbConnection;
            var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

            if (connection == null || connection.State != System.Data.ConnectionState.Open || !isValidConnection)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "Invalid or closed connection. " + connectionErrorMessage);
            }

            // Isolation is fixed at ReadCommitted; callers cannot choose another level.
            var dbTransaction = await connection.BeginTransactionAsync(IsolationLevel.ReadCommitted);

            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Connected.ToString(),
                message: "Query executed successfully.",
                data: [
                    new Dictionary<string, object>
                    {
                        ["transaction"] = dbTransaction
                    }]);
        }

        /// <summary>
        /// Rejects a null transaction, then requires the id's connection to pass the usual gate and
        /// probe. The commit runs on the passed transaction object itself, and an exception from
        /// CommitAsync propagates to the caller.
        /// </summary>
        public async Task<IpcResponse> CommitTransaction(DbTransaction dbTransaction, Guid connectionId)
        {
            if (dbTransaction == null)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "Invalid Transaction");
            }

            if (ActiveConnections.Count <= 0
                    || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                    || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "No active connection found.");
            }

            var connection = activeConnection["connection"] as SnowflakeDbConnection;
            var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

            if (connection == null || connection.State != System.Data.ConnectionState.Open || !isValidConnection)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "Invalid or closed connection. " + connectionErrorMessage);
            }

            await dbTransaction.CommitAsync();

            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Connected.ToString(),
                message: "Query executed successfully.");
        }

        /// <summary>
        /// Mirrors CommitTransaction, calling RollbackAsync on the passed transaction after the
        /// same null, lookup and probe checks.
        /// </summary>
        public async Task<IpcResponse> RollbackTransaction(DbTransaction dbTransaction, Guid connectionId)
        {
            if (dbTransaction == null)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "Invalid Transaction");
            }

            if (ActiveConnections.Count <= 0
                    || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                    || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "No active connection found.");
            }

            var connection = activeConnection["connection"] as SnowflakeDbConnection;
            var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

            if (connection == null || connection.State != System.Data.ConnectionState.Open || !isValidConnection)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "Invalid or closed connection. " + connectionErrorMessage);
            }

            await dbTransaction.RollbackAsync();

            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Connected.ToString(),
                message: "Query executed successfully.");
        }

        /// <summary>
        /// Blocking variant of the two-argument ExecuteQuery. The affected-row count from
        /// ExecuteNonQuery is discarded, and any error becomes an Error response.
        /// </summary>
        public IpcResponse ExecuteNonAsyncQuery(string query, Guid connectionId)
        {
            try
            {
                if (ActiveConnections.Count <= 0 
                    || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                    || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
                {
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Error.ToString(),
                        message: "No active connection found.");
                }

                var connection = activeConnection["connection"] as SnowflakeDbConnection;
                var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

                if (connection == null || connection.State != System.Data.ConnectionState.Open || !isValidConnection)
                {
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Error.ToString(),
                        message: "Invalid or closed connection. " + connectionErrorMessage);
                }

                var cmd = connection.CreateCommand();
                try
                {
                    cmd.CommandText = query;
                    cmd.ExecuteNonQuery();
                    // Returning inside try still runs finally, so the command is disposed on both
                    // success and failure.
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Connected.ToString(),
                        message: "Query executed successfully.");
                }
                finally
                {
                    if (cmd != null)
                    {
                        cmd.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: ex.Message);
            }
        }
        /// <summary>
        /// Runs the statement with no parameters and returns no rows. A call ExecuteQuery(q, id)
        /// binds here, because C# prefers the overload that needs no default argument. The reader
        /// overload below is reached only when a third argument, even null, is passed.
        /// </summary>
        public async Task<IpcResponse> ExecuteQuery(string query, Guid connectionId)
        {
            try
            {
                if (ActiveConnections.Count <= 0 
                    || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                    || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
                {
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Error.ToString(),
                        message: "No active connection found.");
                }

                var connection = activeConnection["connection"] as SnowflakeDbConnection;
                var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

                if (connection == null || connection.State != System.Data.ConnectionState.Open || !isValidConnection)
                {
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Error.ToString(),
                        message: "Invalid or closed connection. " + connectionErrorMessage);
                }

                var cmd = connection.CreateCommand();
                try
                {
                    cmd.CommandText = query;
                    await cmd.ExecuteNonQueryAsync();
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Connected.ToString(),
                        message: "Query executed successfully.");
                }
                finally
                {
                    if (cmd != null)
                    {
                        await cmd.DisposeAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: ex.Message);
            }
        }
        /// <summary>
        /// Reader variant: binds parameters in list order, reads all rows asynchronously and
        /// returns them in Data. Only failures while executing or reading become Error responses.
        /// An exception while adding parameters propagates after finally disposes the command.
        /// </summary>
        public async Task<DataSourceOperationResult> ExecuteQuery(string query, Guid connectionId, List<string>? parameters = null)
        {
            if (ActiveConnections.Count <= 0 
                || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "No active connection found.");
            }

            var connection = activeConnection["connection"] as SnowflakeDbConnection;
            var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

            if (connection == null || connection.State != System.Data.ConnectionState.Open || !isValidConnection)
            {
                return CreateIpcResponse(
                    status: enums.DataSourceConnectionStatus.Error.ToString(),
                    message: "Invalid or closed connection. " + connectionErrorMessage);
            }

            var command = connection.CreateCommand();
            try
            {
                command.CommandText = query;

                if (parameters != null)
                {
                    foreach (var param in parameters)
                    {
                        var p = command.CreateParameter();
                        // Null or empty strings are sent as SQL NULL, so ["a", "", null] binds
                        // "a", DBNull, DBNull. No ParameterName is set, so list order is all that
                        // tells the values apart.
                        p.Value = string.IsNullOrEmpty(param) ? DBNull.Value : param;
                        command.Parameters.Add(p);
                    }
                }

                try
                {
                    await using (var reader = await command.ExecuteReaderAsync())
                    {
                        var result = new List<Dictionary<string, object?>>();
                        while (await reader.ReadAsync())
                        {
                            var row = new Dictionary<string, object?>();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // Falls back to the column's position when the driver gives no
                                // name; for example, the third column becomes "Column2".
                                string columnName = reader.GetName(i) ?? $"Column{i}";
                                object? value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                                row[columnName] = value;
                            }
                            result.Add(row);
                        }
                        return CreateIpcResponse(
                            status: enums.DataSourceConnectionStatus.Connected.ToString(),
                            message: "Query executed successfully.",
                            data: result.ToArray());
                    }

                }
                catch (Exception ex)
                {
                    return CreateIpcResponse(
                        status: enums.DataSourceConnectionStatus.Error.ToString(),
                        message: ex.Message);
                }

            }
            finally
            {
                if (command != null)
                {
                    await command.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// Returns six descriptive fields of the stored credentials, with nulls turned into empty
        /// strings; Password, Pat and the authentication fields are not included. An unknown id
        /// yields an empty dictionary rather than an error.
        /// </summary>
        public Dictionary<string, string> GetConnectionDetails(Guid connectionId)
        {
            var result = new Dictionary<string, string>();

            if (ActiveConnections.Count <= 0
                || !ActiveConnectionStrings.TryGetValue(connectionId, out var connectionString)
                || !ActiveConnections.TryGetValue(connectionString, out var activeConnection))
            {
                return result;
            }

            // The pattern check also returns the empty result when the credentials slot holds null
            // or another type.
            if (activeConnection["credentials"] is not Credentials credentials)
            {
                return result;
            }

            result["account"] = credentials.Account ?? string.Empty;
            result["user"] = credentials.User ?? string.Empty;
            result["database"] = credentials.Database ?? string.Empty;
            result["schema"] = credentials.Schema ?? string.Empty;
            result["warehouse"] = credentials.Warehouse ?? string.Empty;
            result["role"] = credentials.Role ?? string.Empty;

            return result;
        }

        /// <summary>
        /// Second probe on a just-opened connection. On failure it removes the entry
        /// StoreActiveConnection added and disposes the connection, so a failed connect leaves
        /// neither map holding the id.
        /// </summary>
        private IpcResponse GetConnectionResponse(SnowflakeDbConnection connection, string credentialsString, Guid connectionId)
        {
            var (isValidConnection, connectionErrorMessage) = IsConnectionValidAsync(connection).Result;

            if (connection.State == System.Data.ConnectionState.Open && isValidConnection)
            {
                return ConnectionSuccessResponse(connectionId);
            }
            else
            {
                RemoveActiveConnection(credentialsString, connectionId);
                connection.Dispose();
                return ConnectionErrorResponse(connectionErrorMessage);
            }
        }

        /// <summary>
        /// Both Add calls throw on a duplicate key, so callers remove any prior entry under this
        /// credentials key first. Values are typed object so one map can hold the id, the
        /// credentials and the connection.
        /// </summary>
        private void StoreActiveConnection(string credentialsString, Guid connectionId, Credentials sfCredentials, SnowflakeDbConnection connection)
        {
            var activeConnection = new Dictionary<string, object?>
            {
                ["connection_id"] = connectionId,
                ["credentials"] = sfCredentials,
                ["connection"] = connection
            };

            ActiveConnections.Add(credentialsString, activeConnection);
            ActiveConnectionStrings.Add(connectionId, credentialsString);
        }

        /// <summary>
        /// Dictionary.Remove on a missing key just returns false, so this can run with a fresh id
        /// that was never stored, or after a partial store.
        /// </summary>
        private void RemoveActiveConnection(string credentialsString, Guid connectionId)
        {
            // The id stored with the entry goes too, which is not the one passed when the entry is stale.
            if (ActiveConnections.TryGetValue(credentialsString, out var entry) && entry.TryGetValue("connection_id", out var storedId) && storedId is Guid storedConnectionId)
            {
                ActiveConnectionStrings.Remove(storedConnectionId);
            }
            ActiveConnections.Remove(credentialsString);
            ActiveConnectionStrings.Remove(connectionId);
        }

        /// <summary>
        /// Skips a null value entirely. When stringBuilderKey is given it replaces the name
        /// written, so a Pat of "x" passed with "token" appends "token=x;".
        /// </summary>
        private static void AddConnectionStringKeyValue(string key, string value, System.Text.StringBuilder stringBuilder, string? stringBuilderKey = null)
        {
            if (value == null)
            {
                return;
            }

            AppendConnectionStringValue(stringBuilderKey ?? key, value, stringBuilder);
        }

        private static void AppendConnectionStringValue(string key, object value, System.Text.StringBuilder stringBuilder)
        {
            // Each pair ends with a semicolon, so pairs concatenate directly, e.g.
            // "account=a;user=u;".
            stringBuilder.Append($"{key}={value};");
        }

        /// <summary>
        /// Adds the entry matching AuthenticationType: "Password" writes password, "OAuth" writes
        /// the Pat under token, and "SSO" writes authenticator=externalbrowser. "Key Pair" or any
        /// other value writes nothing, and so does a null type or input that is not Credentials.
        /// </summary>
        private static void AddConnectionStringAuthenticationType(ICredentials credentials, System.Text.StringBuilder stringBuilder)
        {
            if (credentials is not Credentials sfCredentials || sfCredentials.AuthenticationType == null)
            {
                return;
            }

            switch (sfCredentials.AuthenticationType)
            {
                case "Key Pair":
                    break;
                case "Password":
                    AddConnectionStringKeyValue("password", sfCredentials.Password, stringBuilder);
                    break;
                case "OAuth":
                    AddConnectionStringKeyValue("pat", sfCredentials.Pat, stringBuilder, "token");
                    break;
                case "SSO":
                    AppendConnectionStringValue("authenticator", "externalbrowser", stringBuilder);
                    break;
            }
        }

        /// <summary>
        /// Returns an empty string for anything that is not Credentials. Otherwise it places the
        /// authentication entries between user and database in the chain.
        /// </summary>
        private static string GetConnectionString(ICredentials credentials)
        {
            if (credentials is not Credentials sfCredentials)
            {
                return string.Empty;
            }

            var stringBuilder = new ConnectionStringBuilder();

            return stringBuilder
                .Add("account", sfCredentials.Account)
                .Add("user", sfCredentials.User)
                .AddAuthentication(credentials)
                .Add("database", sfCredentials.Database)
                .Add("schema", sfCredentials.Schema)
                .Add("warehouse", sfCredentials.Warehouse)
                .Add("role", sfCredentials.Role)
                .ToString();
        }

        /// <summary>
        /// Confirms a connection by running SELECT 1 and returns (true, "") or (false, reason). It
        /// catches every exception, so callers can wait on its Result without wrapping it. A null
        /// or non-open connection fails without a round trip.
        /// </summary>
        private static async Task<(bool, string)> IsConnectionValidAsync(SnowflakeDbConnection? connection)
        {
            try
            {
                if (connection == null || connection.State != System.Data.ConnectionState.Open)
                {
                    return (false, "Connection is not open.");
                }

                var command = connection.CreateCommand();
                try
                {
                    command.CommandText = "SELECT 1";
                    await command.ExecuteScalarAsync();
                    return (true, string.Empty);
                }
                finally
                {
                    if (command != null)
                    {
                        await command.DisposeAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }

        private static IpcResponse InvalidCredentialsResponse()
        {
            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Error.ToString(),
                message: "Invalid Credentials");
        }

        /// <summary>
        /// Uses status Connected and the same data shape as ConnectionSuccessResponse, so a caller
        /// reads connection_id from Data[0] whether the connection was reused or new; only the
        /// message differs.
        /// </summary>
        private static IpcResponse ConnectionAlreadyOpenResponse(Guid connectionId)
        {
            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Connected.ToString(),
                message: "Connection already open.",
                data: [new Dictionary<string, object?>
                {
                    ["connection_id"] = connectionId
                }]);
        }

        private static IpcResponse ConnectionErrorResponse(string errorMessage)
        {
            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Error.ToString(),
                message: errorMessage);
        }

        private static IpcResponse ConnectionSuccessResponse(Guid connectionId)
        {
            return CreateIpcResponse(
                status: enums.DataSourceConnectionStatus.Connected.ToString(),
                message: "Connected successfully!",
                data: [new Dictionary<string, object?>
                {
                    ["connection_id"] = connectionId
                }]);
        }

        /// <summary>
        /// Data defaults to null, so responses without rows carry no array at all, unlike the empty
        /// array from ExecuteStoredProcedure.
        /// </summary>
        private static IpcResponse CreateIpcResponse(string status, string message, Dictionary<string, object?>[]? data = null)
        {
            return new IpcResponse
            {
                Status = status,
                Message = message,
                Data = data
            };
        }
    }
}
