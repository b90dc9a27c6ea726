/*
 * Runs SQL through a connector-supplied connection, opening and disposing a new connection on
 * every call. Each public method wraps a protected implementation in a shared exception handler
 * that logs and rethrows. Each implementation opens a connection, lets PrepareSessionAsync adjust
 * the session, builds a command with the resolved timeout and hands parameter binding to the
 * abstract AddParameters. Subclasses must supply parameter binding and may override session
 * preparation, the sensitivity check and most implementations. Results come back as lists of
 * column-name-to-value dictionaries, or are streamed row by row through the protected iterator.
 */
using System.Data;
using System.Data.Common;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;

namespace Snowflake.DataMigrator.Core.DbExecutors
{
    /// <summary>
    /// Subclasses must implement AddParameters, while every other hook has a default that runs the
    /// command as given.
    /// </summary>
    public abstract class BaseDbExecutor : IDbExecutor
    {
        /// <summary>
        /// Fixed text used both for the log entry and the thrown exception when a sensitive query
        /// fails, so neither carries the query text or the underlying error.
        /// </summary>
        private const string SecretOperationFailedMessage = "Secret operation failed. Check connection settings, secret configuration, and permissions.";

        private readonly IDbConnector _dbConnector;
        private readonly ILogger<BaseDbExecutor> _logger;
        /// <summary>
        /// Supplies the fallback command timeout whenever a caller passes no timeout.
        /// </summary>
        private readonly IDbExecutionConfiguration _configuration;

        protected BaseDbExecutor(IDbConnector dbConnector, ILogger<BaseDbExecutor> logger, IDbExecutionConfiguration configuration)
        {
            _dbConnector = dbConnector;
            _logger = logger;
            _configuration = configuration;
        }

        /// <summary>
        /// Overloads without a timeout forward null, which the implementations replace with the
        /// configured default.
        /// </summary>
        public async Task<int> ExecuteNonQueryAsync(string query, Dictionary<string, object>? parameters = null)
        {
            return await ExecuteNonQueryAsync(query, parameters, null);
        }

        public async Task<int> ExecuteNonQueryAsync(string query, Dictionary<string, object>? parameters, int? timeoutSeconds)
        {
            // The lambda defers the call so the handler catches both synchronous throws and
            // failures of the awaited task, and the query text is passed separately for logging
            // and the sensitivity check.
            return await ExecuteWithExceptionHandlingAsync(async () =>
            {
                return await ExecuteNonQueryImplementationAsync(query, parameters, timeoutSeconds);
            }, query);
        }

        public async Task<T> ExecuteScalarAsync<T>(string query, Dictionary<string, object>? parameters = null)
        {
            return await ExecuteScalarAsync<T>(query, parameters, null);
        }

        public async Task<T> ExecuteScalarAsync<T>(string query, Dictionary<string, object>? parameters, int? timeoutSeconds)
        {
            return await ExecuteWithExceptionHandlingAsync(async () =>
            {
                return await ExecuteScalarImplementationAsync<T>(query, parameters, timeoutSeconds);
            }, query);
        }

        public async Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query, Dictionary<string, object>? parameters = null)
        {
            return await ExecuteQueryAsync(query, parameters, null);
        }

        public async Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query, Dictionary<string, object>? parameters, int? timeoutSeconds)
        {
            return await ExecuteWithExceptionHandlingAsync(async () =>
            {
                return await ExecuteQueryImplementationAsync(query, parameters, timeoutSeconds);
            }, query);
        }

        public async Task<List<Dictionary<string, object>>> ExecuteQuery(string query, Dictionary<string, object>? parameters = null)
        {
            return await ExecuteQuery(query, parameters, null);
        }

        /// <summary>
        /// Same shape as ExecuteQueryAsync but routed to ExecuteQueryImplementation, which opens
        /// the reader through the synchronous ExecuteReader.
        /// </summary>
        public async Task<List<Dictionary<string, object>>> ExecuteQuery(string query, Dictionary<string, object>? parameters, int? timeoutSeconds)
        {
            return await ExecuteWithExceptionHandlingAsync(async () =>
            {
                return await ExecuteQueryImplementation(query, parameters, timeoutSeconds);
            }, query);
        }

        public async Task ExecuteWithCommandAsync(string query, Func<DbCommand, Task> commandAction)
        {
            // The caller gets the command with text and default timeout set but no parameters
            // added, and the returned true only satisfies the generic handler's result type.
            await ExecuteWithExceptionHandlingAsync(async () =>
            {
                await using var connection = await _dbConnector.OpenConnectionAsync();
                // Session preparation here receives 0 as its timeout argument, whereas the
                // implementations pass the resolved command timeout.
                await PrepareSessionAsync(connection, 0);
                await using var command = connection.CreateCommand();
                command.CommandText = query;
                command.CommandTimeout = _configuration.DefaultCommandTimeoutSeconds;
                // The connection and command are disposed as soon as the action's task completes,
                // so the action must finish all work with them before then.
                await commandAction(command);
                return true;
            }, query);
        }

        /// <summary>
        /// Exception filters are checked in order, so the sensitivity check runs first and applies
        /// to every exception type. The later clauses log the query text and rethrow with a bare
        /// throw, which keeps the original stack trace.
        /// </summary>
        private async Task<T> ExecuteWithExceptionHandlingAsync<T>(Func<Task<T>> function, string query)
        {
            try
            {
                return await function();
            }
            catch (Exception) when (IsSensitiveQuery(query))
            {
                _logger.LogError("{Message}", SecretOperationFailedMessage);
                // The new exception carries no inner exception, so the original error and its
                // details do not reach the caller.
                throw new InvalidOperationException(SecretOperationFailedMessage);
            }
            catch (ConnectorException ex)
            {
                _logger.LogError(ex, "Error while opening connection to database");
                throw;
            }
            catch (DbException ex)
            {
                _logger.LogError(ex, "Database error occurred while executing query: {Query}", query);
                throw;
            }
            catch (TimeoutException ex)
            {
                _logger.LogError(ex, "Query execution timed out: {Query}", query);
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An unexpected error occurred while executing query: {Query}", query);
                throw;
            }
        }

        /// <summary>
        /// By default no query counts as sensitive, and an override that returns true keeps both
        /// the query and the original exception out of logs and out of what callers see.
        /// </summary>
        protected virtual bool IsSensitiveQuery(string query)
        {
            return false;
        }

        protected virtual async Task<int> ExecuteNonQueryImplementationAsync(string query, Dictionary<string, object>? parameters, int? timeoutSeconds = null)
        {
            await using var connection = await _dbConnector.OpenConnectionAsync();
            // An explicit value, including 0, is kept and only null falls back, so null with the
            // default configuration gives 60 seconds.
            var commandTimeoutSeconds = timeoutSeconds ?? _configuration.DefaultCommandTimeoutSeconds;
            // Session preparation runs on the same connection the command will use, before the
            // command is created.
            await PrepareSessionAsync(connection, commandTimeoutSeconds);
            await using var command = connection.CreateCommand();
            command.CommandText = query;
            command.CommandTimeout = commandTimeoutSeconds;
            AddParameters(command, parameters);
            return await command.ExecuteNonQueryAsync();
        }

        protected virtual async Task<T> ExecuteScalarImplementationAsync<T>(string query, Dictionary<string, object>? parameters, int? timeoutSeconds = null)
        {
            await using var connection = await _dbConnector.OpenConnectionAsync();
            var commandTimeoutSeconds = timeoutSeconds ?? _configuration.DefaultCommandTimeoutSeconds;
            await PrepareSessionAsync(connection, commandTimeoutSeconds);
            await using var command = connection.CreateCommand();
            command.CommandText = query;
            command.CommandTimeout = commandTimeoutSeconds;
            AddParameters(command, parameters);
            var result = await command.ExecuteScalarAsync();
            // A NULL result arrives as DBNull.Value and is mapped to null before the cast, and the
            // provider also gives null when the query returns no rows.
            if (result is DBNull)
            {
                result = null;
            }
            return (T)result;
        }

        protected virtual async Task<List<Dictionary<string, object>>> ExecuteQueryImplementationAsync(string query, Dictionary<string, object>? parameters, int? timeoutSeconds = null)
        {
            var results = new List<Dictionary<string, object>>();
            await using var connection = await _dbConnector.OpenConnectionAsync();
            var commandTimeoutSeconds = timeoutSeconds ?? _configuration.DefaultCommandTimeoutSeconds;
            await PrepareSessionAsync(connection, commandTimeoutSeconds);
            await using var command = connection.CreateCommand();
            command.CommandText = query;
            command.CommandTimeout = commandTimeoutSeconds;
            AddParameters(command, parameters);
            await using var reader = await command.ExecuteReaderAsync();

            while (await reader.ReadAsync())
            {
                var row = new Dictionary<string, object>();

                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Rows are keyed by column name, so when two columns share a name the later
                    // one overwrites the earlier, and SQL NULL is stored as null rather than
                    // DBNull.
                    row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }

                results.Add(row);
            }

            return results;
        }

        /// <summary>
        /// Rows are produced lazily, so nothing runs until enumeration starts, and the connection,
        /// command and reader stay open until enumeration ends or the enumerator is disposed.
        /// Because this method is not wrapped by the exception handler, its errors reach the caller
        /// without being logged.
        /// </summary>
        protected async IAsyncEnumerable<Dictionary<string, object>> ExecuteQueryStreamImplementationAsync(
            string query,
            Dictionary<string, object>? parameters = null,
            int? timeoutSeconds = null,
            [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            await using var connection = await _dbConnector.OpenConnectionAsync();
            var commandTimeoutSeconds = timeoutSeconds ?? _configuration.DefaultCommandTimeoutSeconds;
            await PrepareSessionAsync(connection, commandTimeoutSeconds);
            await using var command = connection.CreateCommand();
            command.CommandText = query;
            command.CommandTimeout = commandTimeoutSeconds;
            AddParameters(command, parameters);
            // The cancellation token reaches only the reader open and each row read, not
            // connection opening or session preparation.
            await using var reader = await command.ExecuteReaderAsync(cancellationToken);

            // Column names are read once before the loop instead of once per row.
            var columnNames = new string[reader.FieldCount];
            for (var i = 0; i < reader.FieldCount; i++)
            {
                columnNames[i] = reader.GetName(i);
            }

            while (await reader.ReadAsync(cancellationToken))
            {
                // Capacity is preset to the column count, and each yielded row is a fresh
                // dictionary the consumer may keep.
                var row = new Dictionary<string, object>(reader.FieldCount);

                for (int i = 0; i < reader.FieldCount; i++)
                {
                    row[columnNames[i]] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }

                yield return row;
            }
        }

        protected virtual async Task<List<Dictionary<string, object>>> ExecuteQueryImplementation(string query, Dictionary<string, object>? parameters, int? timeoutSeconds = null)
        {
            var results = new List<Dictionary<string, object>>();

            await using var connection = await _dbConnector.OpenConnectionAsync();
            var commandTimeoutSeconds = timeoutSeconds ?? _configuration.DefaultCommandTimeoutSeconds;
            await PrepareSessionAsync(connection, commandTimeoutSeconds);
            await using var command = connection.CreateCommand();
            command.CommandText = query;
            command.CommandTimeout = commandTimeoutSeconds;
            AddParameters(command, parameters);
            // Task.Run moves the synchronous ExecuteReader onto a thread-pool thread, and the rows
            // are then read asynchronously.
            await using var reader = await Task.Run(() => command.ExecuteReader());

            while (await reader.ReadAsync())
            {
                var row = new Dictionary<string, object>();

                for (int i = 0; i < reader.FieldCount; i++)
                {
                    row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }

                results.Add(row);
            }

            return results;
        }

        /// <summary>
        /// Hook for per-connection setup, called after the connection opens and before the command
        /// is created; the default does nothing.
        /// </summary>
        protected virtual Task PrepareSessionAsync(DbConnection connection, int commandTimeoutSeconds)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Must copy the entries of parameters onto the command, and may receive null when the
        /// caller passed none.
        /// </summary>
        protected abstract void AddParameters(DbCommand command, Dictionary<string, object>? parameters);
    }
}
