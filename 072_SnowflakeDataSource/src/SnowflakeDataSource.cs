/*
 * Keeps a process-wide registry of open Snowflake sessions and runs SQL on them for IPC callers.
 * Connect and ConnectAsync key each session by the JSON form of the caller's credentials, so a
 * repeat request with identical credentials reuses a live session and gets its existing id back,
 * and they hand out a Guid that later calls use. Query, procedure and transaction methods resolve
 * that Guid to the credentials key, then to the stored session, run a SELECT 1 check, and only
 * then execute. Outcomes come back as IpcResponse objects with a Connected or Error status;
 * exceptions escape only from the parts a method leaves outside a try block.
 */
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.Data.Client;
using Snowflake.DataSource.enums;
using Snowflake.DataSource.helpers;
using Snowflake.DataSource.interfaces;
using Snowflake.DataSource.models;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.Json;

namespace Snowflake.DataSource
{
    /// <summary>
    /// Reached through GetInstance so the handlers share one registry; the implicit public
    /// constructor still allows separate instances, each with its own dictionaries.
    /// </summary>
    public class SnowflakeDataSource : IDataSource
    {
        /// <summary>
        /// Set on the first GetInstance call and kept for the life of the process.
        /// </summary>
        private static SnowflakeDataSource? _instance = null;
        /// <summary>
        /// Session registry keyed by the System.Text.Json form of Credentials; each value holds
        /// "connection_id" (Guid), "credentials" (Credentials) and "connection"
        /// (SnowflakeDbConnection). Because the key is the whole serialized object, two requests
        /// share an entry only if every property, Password and Pat included, serializes
        /// identically.
        /// </summary>
        protected readonly Dictionary<string, Dictionary<string, object>> ActiveConnections = new Dictionary<string, Dictionary<string, object>>();
        /// <summary>
        /// Reverse index from the Guid handed to callers back to the key in ActiveConnections.
        /// Every lookup by id goes through here first, so entries must be added to and removed from
        /// both dictionaries together.
        /// </summary>
        protected readonly Dictionary<Guid, string> ActiveConnectionStrings = new Dictionary<Guid, string>();
        public static SnowflakeDataSource GetInstance()
        {
            if (_instance is null)
            {
                _instance = new SnowflakeDataSource();
            }
            return _instance;
        }

        /// <summary>
        /// Returns the stored id when identical credentials already have a live session; otherwise
        /// it opens a new session, registers it, validates it and returns the new id. Failures come
        /// back as Error responses.
        /// </summary>
        public IpcResponse Connect(ICredentials credentials)
        {
            // An ICredentials implementation other than Credentials becomes null here and gets
            // "Invalid Credentials".
            Credentials? sfCredentials = credentials as Credentials;
            // Serialized before the null check, so a null reference becomes the string "null". The
            // Newtonsoft JsonProperty names on Credentials do not affect this System.Text.Json
            // output, which uses the C# property names.
            string credentialsString = JsonSerializer.Serialize(sfCredentials, (JsonSerializerOptions?)null);
            // Generated up front so the catch block can remove anything stored under it; it is
            // discarded when an existing session is reused.
            Guid connectionId = Guid.NewGuid();
            try
            {
                if (sfCredentials is null)
                {
                    return InvalidCredentialsResponse();
                }
                if (ActiveConnections.TryGetValue(credentialsString, out Dictionary<string, object>? data))
                {
                    SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                    if (sfConnection is null)
                    {
                        return InvalidCredentialsResponse();
                    }
                    // Reuse needs all four conditions: the session reports Open, a SELECT 1 round
                    // trip succeeds (waited on synchronously), the entry has a connection_id, and
                    // that value parses as a Guid. Failing any of them falls through to replacing
                    // the entry.
                    if (sfConnection.State == ConnectionState.Open && IsConnectionValidAsync(sfConnection).Result.Item1 && data.TryGetValue("connection_id", out var connectionIdObj) && Guid.TryParse(connectionIdObj.ToString(), out Guid existingConnectionId))
                    {
                        return ConnectionAlreadyOpenResponse(existingConnectionId);
                    }
                    else
                    {
                        // Drops the stale entry by credential key and by its stored id, then
                        // releases the old session.
                        RemoveActiveConnection(credentialsString, connectionId);
                        sfConnection.Dispose();
                    }
                }

                SnowflakeDbConnection connection = new SnowflakeDbConnection();
                connection.ConnectionString = GetConnectionString(sfCredentials);
                connection.Open();
                // Stale entries are removed before this point because Dictionary.Add throws on a
                // key that is still present. Registering before validation lets
                // GetConnectionResponse unregister the session by key and id if the SELECT 1 check
                // fails.
                StoreActiveConnection(credentialsString, connectionId, sfCredentials, connection);
                return GetConnectionResponse(connection, credentialsString, connectionId);
            }
            catch (Exception ce)
            {
                // Removes whatever entry is under this credentials key, together with its stored
                // id and the new id. Remove ignores absent keys, so this also works when the
                // failure came before anything was stored.
                RemoveActiveConnection(credentialsString, connectionId);
                return ConnectionErrorResponse(ce.Message);
            }
        }

        /// <summary>
        /// Async counterpart of Connect with the same reuse and replacement rules. The
        /// existing-session check still waits synchronously on IsConnectionValidAsync, while
        /// dispose and open are awaited.
        /// </summary>
        public async Task<IpcResponse> ConnectAsync(ICredentials credentials)
        {
            // Declared outside the try so the catch can close a session that was created but
            // failed afterwards.
            SnowflakeDbConnection? connection = null;
            Credentials? sfCredentials = credentials as Credentials;
            string credentialsString = JsonSerializer.Serialize(sfCredentials, (JsonSerializerOptions?)null);
            Guid connectionId = Guid.NewGuid();
            try
            {
                if (sfCredentials is null)
                {
                    return InvalidCredentialsResponse();
                }

                if (ActiveConnections.TryGetValue(credentialsString, out Dictionary<string, object>? data))
                {
                    SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                    if (sfConnection is null)
                    {
                        return InvalidCredentialsResponse();
                    }
                    if (sfConnection.State == ConnectionState.Open && IsConnectionValidAsync(sfConnection).Result.Item1 && data.TryGetValue("connection_id", out var connectionIdObj) && Guid.TryParse(connectionIdObj.ToString(), out Guid existingConnectionId))
                    {
                        return ConnectionAlreadyOpenResponse(existingConnectionId);
                    }
                    else
                    {
                        RemoveActiveConnection(credentialsString, connectionId);
                        await sfConnection.DisposeAsync();
                    }
                }

                connection = new SnowflakeDbConnection();
                connection.ConnectionString = GetConnectionString(sfCredentials);
                await connection.OpenAsync();
                StoreActiveConnection(credentialsString, connectionId, sfCredentials, connection);
                return GetConnectionResponse(connection, credentialsString, connectionId);
            }
            catch (Exception ex)
            {
                // Still null when the failure came before a new session was created, for example
                // while disposing a stale one.
                if (connection is not null)
                {
                    await connection.CloseAsync();
                }
                RemoveActiveConnection(credentialsString, connectionId);
                return ConnectionErrorResponse(ex.Message);
            }
        }

        /// <summary>
        /// Runs spCall as a reader command on the session for connectionId and returns every row as
        /// a column-name-to-value dictionary. Any exception, including one from the connection
        /// check or the reader, becomes an Error response.
        /// </summary>
        public async Task<IpcResponse> ExecuteStoredProcedure(string spCall, Guid connectionId, List<StoredProcedureParam>? parameters = null)
        {
            List<Dictionary<string, object?>> result = new List<Dictionary<string, object?>>();
            try
            {
                // Resolution goes from id to credentials key to entry. An unknown id, or an id
                // whose key has no entry, gives "No active connection found."
                if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
                {
                    SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                    // A null session passed here fails the check with "Connection is not open."
                    // instead of throwing, and the next condition then returns the error.
                    var (isValid, reason) = IsConnectionValidAsync(sfConnection!).Result;
                    if (sfConnection?.State != ConnectionState.Open || !isValid)
                    {
                        return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid or closed connection. " + reason);
                    }
                    await using DbCommand cmd = sfConnection.CreateCommand();
                    cmd.CommandText = spCall;

                    // A null list runs the call with no parameters. Otherwise each
                    // StoredProcedureParam's name, value and DbType are copied onto a provider
                    // parameter in list order.
                    if (parameters is not null)
                    {
                        foreach (var param in parameters)
                        {
                            var dbParam = cmd.CreateParameter();
                            dbParam.ParameterName = param.ParameterName;
                            dbParam.Value = param.Value;
                            dbParam.DbType = param.DbType;
                            cmd.Parameters.Add(dbParam);
                        }
                    }

                    using IDataReader reader = await cmd.ExecuteReaderAsync();
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object?>();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var columnName = reader.GetName(i);
                            // DBNull is mapped to null so callers see a plain null. If two columns
                            // share a name, the later column's value overwrites the earlier one in
                            // the row.
                            var value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                            row[columnName] = value;
                        }
                        result.Add(row);
                    }
                }
                else
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "No active connection found.");
                }
            }
            catch (Exception e)
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), e.Message);
            }
            // A call that returns no rows still yields Connected with an empty array, not null
            // Data.
            return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Query executed successfully.", result.ToArray());
        }

        /// <summary>
        /// Starts a ReadCommitted transaction and returns the DbTransaction object itself in Data
        /// under "transaction"; the caller passes it back to CommitTransaction or
        /// RollbackTransaction with the same id. With no try block, an exception from the begin
        /// call surfaces as a faulted task instead of an Error response.
        /// </summary>
        public async Task<IpcResponse> BeginTransaction(Guid connectionId)
        {
            if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
            {
                SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                var (isValid, reason) = IsConnectionValidAsync(sfConnection!).Result;
                if (sfConnection?.State != ConnectionState.Open || !isValid)
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid or closed connection. " + reason);
                }
                DbTransaction transaction = await sfConnection.BeginTransactionAsync(IsolationLevel.ReadCommitted);
                return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Query executed successfully.", new Dictionary<string, object>[] { new Dictionary<string, object> { { "transaction", transaction } } });
            }
            else
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "No active connection found.");
            }
        }

        /// <summary>
        /// Commits the given transaction after the session for connectionId passes the open and
        /// SELECT 1 check; a null transaction is rejected before any lookup. Exceptions from the
        /// commit itself propagate to the caller.
        /// </summary>
        public async Task<IpcResponse> CommitTransaction(DbTransaction dbTransaction, Guid connectionId)
        {
            if (dbTransaction is null)
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid Transaction");
            }
            if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
            {
                SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                var (isValid, reason) = IsConnectionValidAsync(sfConnection!).Result;
                if (sfConnection?.State != ConnectionState.Open || !isValid)
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid or closed connection. " + reason);
                }
                await dbTransaction.CommitAsync();
                return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Query executed successfully.");
            }
            else
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "No active connection found.");
            }
        }

        /// <summary>
        /// Same null check, lookup and validation as CommitTransaction, but rolls back; exceptions
        /// from the rollback propagate to the caller.
        /// </summary>
        public async Task<IpcResponse> RollbackTransaction(DbTransaction dbTransaction, Guid connectionId)
        {
            if (dbTransaction is null)
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid Transaction");
            }
            if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
            {
                SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                var (isValid, reason) = IsConnectionValidAsync(sfConnection!).Result;
                if (sfConnection?.State != ConnectionState.Open || !isValid)
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid or closed connection. " + reason);
                }
                await dbTransaction.RollbackAsync();
                return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Query executed successfully.");
            }
            else
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "No active connection found.");
            }
        }

        /// <summary>
        /// Runs the query synchronously with ExecuteNonQuery; the affected-row count is discarded
        /// and no Data is returned.
        /// </summary>
        public IpcResponse ExecuteNonAsyncQuery(string query, Guid connectionId)
        {
            try
            {
                if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
                {
                    SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                    var (isValid, reason) = IsConnectionValidAsync(sfConnection!).Result;
                    if (sfConnection?.State != ConnectionState.Open || !isValid)
                    {
                        return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid or closed connection. " + reason);
                    }
                    using DbCommand cmd = sfConnection.CreateCommand();
                    cmd.CommandText = query;
                    cmd.ExecuteNonQuery();
                    return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Query executed successfully.");
                }
                else
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "No active connection found.");
                }
            }
            catch (Exception e)
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), e.Message);
            }
        }

        /// <summary>
        /// Async version of ExecuteNonAsyncQuery that reads no rows. A call with only a query and
        /// an id binds to this overload, because C# prefers the candidate that needs no default
        /// arguments.
        /// </summary>
        public async Task<IpcResponse> ExecuteQuery(string query, Guid connectionId)
        {
            try
            {
                if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
                {
                    SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                    var (isValid, reason) = IsConnectionValidAsync(sfConnection!).Result;
                    if (sfConnection?.State != ConnectionState.Open || !isValid)
                    {
                        return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid or closed connection. " + reason);
                    }
                    await using DbCommand cmd = sfConnection.CreateCommand();
                    cmd.CommandText = query;
                    await cmd.ExecuteNonQueryAsync();

                    return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Query executed successfully.");
                }
                else
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "No active connection found.");
                }
            }
            catch (Exception e)
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), e.Message);
            }
        }

        /// <summary>
        /// Runs the query with positional, unnamed parameters and returns the rows. Only execution
        /// and reading are inside the try, so a failure while building the command or adding
        /// parameters propagates instead of becoming an Error response.
        /// </summary>
        public async Task<IpcResponse> ExecuteQuery(string query, Guid connectionId, List<string>? parameters = null)
        {
            if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
            {
                SnowflakeDbConnection? sfConnection = data["connection"] as SnowflakeDbConnection;
                var (isValid, reason) = IsConnectionValidAsync(sfConnection!).Result;
                if (sfConnection?.State != ConnectionState.Open || !isValid)
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid or closed connection. " + reason);
                }
                await using DbCommand command = sfConnection.CreateCommand();
                command.CommandText = query;

                if (parameters is not null)
                {
                    foreach (string parameter in parameters)
                    {
                        var param = command.CreateParameter();
                        // Both null and "" are bound as SQL NULL; for ["a", "", null] the command
                        // gets "a", NULL, NULL.
                        param.Value = !string.IsNullOrEmpty(parameter) ? parameter : DBNull.Value;
                        command.Parameters.Add(param);
                    }
                }

                try
                {
                    await using DbDataReader reader = await command.ExecuteReaderAsync();
                    List<Dictionary<string, object?>> result = new List<Dictionary<string, object?>>();
                    while (await reader.ReadAsync())
                    {
                        var row = new Dictionary<string, object?>();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Falls back to a positional name, such as "Column2" for the third
                            // column, when the reader gives no name.
                            var columnName = reader.GetName(i) ?? $"Column{i}";
                            var value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                            row[columnName] = value;
                        }
                        result.Add(row);
                    }
                    return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Query executed successfully.", result.ToArray());
                }
                catch (Exception ex)
                {
                    return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), ex.Message);
                }
            }
            else
            {
                return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "No active connection found.");
            }
        }

        /// <summary>
        /// Returns account, user, database, schema, warehouse and role for an id as strings, with
        /// null values turned into ""; Password and Pat are not included. An unknown id gives an
        /// empty dictionary.
        /// </summary>
        public Dictionary<string, string> GetConnectionDetails(Guid connectionId)
        {
            Dictionary<string, string> connectionDetails = new Dictionary<string, string>();

            if (ActiveConnections.Count > 0 && ActiveConnectionStrings.TryGetValue(connectionId, out var cs) && ActiveConnections.TryGetValue(cs, out var data))
            {
                var credentials = data["credentials"] as Credentials;
                if (credentials is null)
                {
                    return connectionDetails; // Return empty if credentials are not found
                }
                connectionDetails["account"] = credentials.Account ?? string.Empty;
                connectionDetails["user"] = credentials.User ?? string.Empty;
                connectionDetails["database"] = credentials.Database ?? string.Empty;
                connectionDetails["schema"] = credentials.Schema ?? string.Empty;
                connectionDetails["warehouse"] = credentials.Warehouse ?? string.Empty;
                connectionDetails["role"] = credentials.Role ?? string.Empty;
            }
            return connectionDetails;
        }

        /// <summary>
        /// Appends key=value unless value is null. When stringBuilderKey is given it replaces key
        /// in the output, so ("pat", "x", sb, "token") appends token=x.
        /// </summary>
        static void AddConnectionStringKeyValue(string key, string? value, StringBuilder stringBuilder, string? stringBuilderKey = null)
        {
            if (value is null)
            {
                return;
            }
            AppendConnectionStringValue(stringBuilderKey ?? key, value, stringBuilder);
        }
        /// <summary>
        /// DbConnectionStringBuilder.AppendKeyValuePair puts a semicolon separator before the pair
        /// when the builder is not empty and escapes the value as connection-string syntax
        /// requires.
        /// </summary>
        static void AppendConnectionStringValue(string key, object value, StringBuilder stringBuilder)
        {
            DbConnectionStringBuilder.AppendKeyValuePair(stringBuilder, key, value.ToString());
        }
        /// <summary>
        /// Adds only the keys for the chosen authentication type: password for "Password", token
        /// taken from Pat for "OAuth", and authenticator=externalbrowser for "SSO". Any other type,
        /// or a missing one, adds nothing.
        /// </summary>
        static void AddConnectionStringAuthenticationType(ICredentials credentials, StringBuilder stringBuilder)
        {
            Credentials? sfCredentials = credentials as Credentials;
            if (sfCredentials is null || sfCredentials.AuthenticationType is null)
            {
                return;
            }
            switch (sfCredentials.AuthenticationType)
            {
                case "Password":
                    AddConnectionStringKeyValue("password", sfCredentials.Password, stringBuilder);
                    break;
                case "OAuth":
                    AddConnectionStringKeyValue("pat", sfCredentials.Pat, stringBuilder, "token");
                    break;
                case "SSO":
                    AppendConnectionStringValue("authenticator", "externalbrowser", stringBuilder);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Builds the string through ConnectionStringBuilder in a fixed order (account, user,
        /// authentication keys, database, schema, warehouse, role) and skips null values. For
        /// example, account "a", user "u", type "Password" and password "p", with nothing else set,
        /// gives account=a;user=u;password=p. An argument that is not Credentials yields an empty
        /// string.
        /// </summary>
        static string GetConnectionString(ICredentials credentials)
        {
            Credentials? sfCredentials = credentials as Credentials;
            if (sfCredentials == null)
                return string.Empty;
            return new ConnectionStringBuilder()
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
        /// Returns (true, "") only after a SELECT 1 round trip succeeds. A null or non-open session
        /// gives (false, "Connection is not open."), and any exception is caught and returned as
        /// (false, message). Callers wait on it with .Result.
        /// </summary>
        static async Task<(bool, string)> IsConnectionValidAsync(SnowflakeDbConnection connection)
        {
            try
            {
                if (connection is null || connection.State != ConnectionState.Open)
                    return (false, "Connection is not open.");

                await using DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT 1";
                await command.ExecuteScalarAsync();
                return (true, string.Empty);
            }
            catch (Exception e)
            {
                return (false, e.Message);
            }
        }

        /// <summary>
        /// Validates a newly opened and registered session. On success it returns the new id;
        /// otherwise it unregisters and disposes the session and returns the validation reason as
        /// the error message.
        /// </summary>
        private IpcResponse GetConnectionResponse(SnowflakeDbConnection connection, string credentialsString, Guid connectionId)
        {
            var (isValid, reason) = IsConnectionValidAsync(connection).Result;
            if (connection.State == ConnectionState.Open & isValid)
            {
                return ConnectionSuccessResponse(connectionId);
            }
            else
            {
                // Both the credential-keyed entry and the id entry in
                // ActiveConnectionStrings are removed here.
                RemoveActiveConnection(credentialsString, connectionId);
                connection.Dispose();
                return ConnectionErrorResponse(reason);
            }
        }

        /// <summary>
        /// Sets up the entry layout that other methods read back through the "connection_id",
        /// "credentials" and "connection" keys. Dictionary.Add throws ArgumentException if the key
        /// or the id is already present.
        /// </summary>
        private void StoreActiveConnection(string credentialsString, Guid connectionId, Credentials sfCredentials, SnowflakeDbConnection connection)
        {
            var connectionData = new Dictionary<string, object>{
                { "connection_id", connectionId },
                { "credentials", sfCredentials },
                { "connection", connection }
            };
            ActiveConnections.Add(credentialsString, connectionData);
            ActiveConnectionStrings.Add(connectionId, credentialsString);
        }

        /// <summary>
        /// Afterwards neither dictionary holds the entry for credentialsString or either id. Remove
        /// ignores missing keys, so this can be called when nothing was stored.
        /// </summary>
        private void RemoveActiveConnection(string credentialsString, Guid connectionId)
        {
            // The id stored with the entry goes too, which is not the one passed when the entry is stale.
            if (ActiveConnections.TryGetValue(credentialsString, out var entry) && entry.TryGetValue("connection_id", out var storedId) && storedId is Guid storedConnectionId)
            {
                ActiveConnectionStrings.Remove(storedConnectionId);
            }
            // Runs after the stored id has been read, because that id lives inside the entry
            // removed here.
            ActiveConnections.Remove(credentialsString);
            ActiveConnectionStrings.Remove(connectionId);
        }

        private static IpcResponse InvalidCredentialsResponse()
        {
            return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), "Invalid Credentials");
        }

        /// <summary>
        /// Carries the id of the reused session, not the Guid generated for the current call.
        /// </summary>
        private static IpcResponse ConnectionAlreadyOpenResponse(Guid connectionId)
        {
            return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Connection already open.",
                new Dictionary<string, object>[] { new Dictionary<string, object> { { "connection_id", connectionId } } });
        }

        private static IpcResponse ConnectionErrorResponse(string errorMessage)
        {
            return CreateIpcResponse(DataSourceConnectionStatus.Error.ToString(), errorMessage);
        }

        /// <summary>
        /// Data holds a single dictionary with connection_id, which callers pass to the query and
        /// transaction methods.
        /// </summary>
        private static IpcResponse ConnectionSuccessResponse(Guid connectionId)
        {
            return CreateIpcResponse(DataSourceConnectionStatus.Connected.ToString(), "Connected successfully!",
                new Dictionary<string, object>[] { new Dictionary<string, object> { { "connection_id", connectionId } } });
        }

        /// <summary>
        /// Data defaults to null, so error responses carry no Data.
        /// </summary>
        private static IpcResponse CreateIpcResponse(string status, string message, Dictionary<string, object>[]? data = null)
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
