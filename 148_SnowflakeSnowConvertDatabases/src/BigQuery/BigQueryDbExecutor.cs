/*
 * Runs SQL against BigQuery through the Google.Cloud.BigQuery.V2 client and returns the rows as
 * lists of column-name dictionaries. Every public query, scalar and non-query overload funnels
 * into ExecuteQueryInternalAsync, which calls ExecuteQueryOnceAsync up to three times when the
 * error looks transient. Each attempt parses the connection string, passes the SQL through
 * BigQuerySqlScope.ApplyInformationSchemaScope and creates a new client. It then turns the
 * parameter dictionary into typed BigQuery parameters, submits a query job, polls it to completion
 * and maps the results. The client is disposed at the end of each attempt, so no connection state
 * is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Cloud.BigQuery.V2;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.BigQuery.Utils;

namespace Snowflake.SnowConvert.Databases.BigQuery;

/// <summary>
/// Database executor for BigQuery built on the official Google.Cloud.BigQuery.V2
/// NuGet package (no custom driver loading).
/// </summary>
public sealed class BigQueryDbExecutor : IDbExecutor
{
    /// <summary>
    /// Transient failures can surface as a <see cref="TimeoutException"/>, as a task or operation
    /// <see cref="OperationCanceledException"/>, or as errors whose message mentions a timeout or
    /// cancellation. These are retried because each attempt issues a fresh query job.
    /// </summary>
    private static bool IsTransientQueryError(Exception ex)
    {
        // Walks the exception and each of its inner exceptions, so a timeout wrapped in another
        // exception type is still recognised.
        for (Exception? current = ex; current != null; current = current.InnerException)
        {
            if (current is TimeoutException or TaskCanceledException or OperationCanceledException)
            {
                return true;
            }

            // Message matching is case-insensitive, so for example "Operation timed out" matches
            // on "timed out", and "TIMEOUT" matches on "Timeout".
            var message = current.Message;
            if (message.Contains("Timeout", StringComparison.OrdinalIgnoreCase)
                || message.Contains("timed out", StringComparison.OrdinalIgnoreCase)
                || message.Contains("canceled", StringComparison.OrdinalIgnoreCase)
                || message.Contains("cancelled", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts the first attempt, so a query is retried at most twice.
    /// </summary>
    private const int MaxQueryAttempts = 3;

    /// <summary>
    /// Multiplied by the attempt number in the retry loop, which gives linear rather than
    /// exponential backoff.
    /// </summary>
    private static readonly TimeSpan BaseRetryDelay = TimeSpan.FromSeconds(2);

    /// <summary>
    /// Parsed again on every query attempt rather than once at construction.
    /// </summary>
    private readonly string _connectionString;
    private readonly ILogger<BigQueryDbExecutor> _logger;

    public BigQueryDbExecutor(string connectionString, ILogger<BigQueryDbExecutor> logger)
    {
        _connectionString = connectionString;
        _logger = logger;
    }

    public Task<int> ExecuteNonQueryAsync(
        string sql,
        Dictionary<string, object>? parameters = null)
    {
        return ExecuteNonQueryAsync(sql, parameters, null);
    }

    public async Task<int> ExecuteNonQueryAsync(
        string sql,
        Dictionary<string, object>? parameters,
        int? timeoutSeconds)
    {
        // The result rows are discarded, and the fixed 0 below is returned even when rows were
        // changed.
        await ExecuteQueryInternalAsync(sql, parameters, timeoutSeconds);
        // Affected-row counts are not reported.
        return 0;
    }

    public Task<T?> ExecuteScalarAsync<T>(
        string sql,
        Dictionary<string, object>? parameters = null)
    {
        return ExecuteScalarAsync<T>(sql, parameters, null);
    }

    public async Task<T?> ExecuteScalarAsync<T>(
        string sql,
        Dictionary<string, object>? parameters,
        int? timeoutSeconds)
    {
        var results = await ExecuteQueryInternalAsync(sql, parameters, timeoutSeconds);

        // Returns default(T) when there are no rows, for example null for string or 0 for int.
        if (results.Count == 0)
        {
            return default;
        }

        // Takes the first value enumerated from the first row, which MapResults fills in schema
        // field order.
        var firstValue = results[0].Values.FirstOrDefault();

        if (firstValue == null)
        {
            return default;
        }

        // MapResults stores values as strings, so this matches directly only when T is string or
        // object.
        if (firstValue is T typedValue)
        {
            return typedValue;
        }

        // Unwraps Nullable<T> before converting, so the string "42" with T = int? becomes 42. A
        // value that cannot be converted throws, for example FormatException.
        return (T?)Convert.ChangeType(firstValue, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
    }

    public Task<List<Dictionary<string, object?>>> ExecuteQueryAsync(
        string sql,
        Dictionary<string, object>? parameters = null)
    {
        return ExecuteQueryAsync(sql, parameters, null);
    }

    public Task<List<Dictionary<string, object?>>> ExecuteQueryAsync(
        string sql,
        Dictionary<string, object>? parameters,
        int? timeoutSeconds)
    {
        return ExecuteQueryInternalAsync(sql, parameters, timeoutSeconds);
    }

    public Task<List<Dictionary<string, object?>>> ExecuteQuery(
        string sql,
        Dictionary<string, object>? parameters = null)
    {
        return ExecuteQuery(sql, parameters, null);
    }

    public Task<List<Dictionary<string, object?>>> ExecuteQuery(
        string sql,
        Dictionary<string, object>? parameters,
        int? timeoutSeconds)
    {
        return ExecuteQueryInternalAsync(sql, parameters, timeoutSeconds);
    }

    /// <summary>
    /// BigQuery has no ADO.NET <see cref="DbCommand"/> equivalent, so this executor cannot
    /// run a command action.
    /// </summary>
    public Task ExecuteWithCommandAsync(string sql, Func<DbCommand, Task> commandAction)
    {
        // Always throws, whatever the arguments.
        throw new NotSupportedException(
            "BigQueryDbExecutor does not expose a DbCommand; it executes through BigQueryClient.");
    }

    private async Task<List<Dictionary<string, object?>>> ExecuteQueryInternalAsync(
        string sql,
        Dictionary<string, object>? parameters,
        int? timeoutSeconds)
    {
        // Each failure either continues to a retry or rethrows, so the loop ends only by returning
        // or throwing.
        for (var attempt = 1; attempt <= MaxQueryAttempts; attempt++)
        {
            try
            {
                return await ExecuteQueryOnceAsync(sql, parameters, timeoutSeconds);
            }
            catch (Exception ex) when (IsTransientQueryError(ex))
            {
                // Waits 2 seconds after attempt 1 and 4 seconds after attempt 2.
                var delay = TimeSpan.FromMilliseconds(BaseRetryDelay.TotalMilliseconds * attempt);

                // On the last attempt there is no delay; the error is logged and rethrown.
                if (attempt < MaxQueryAttempts)
                {
                    _logger.LogWarning(
                        ex,
                        "Transient BigQuery query failure on attempt {Attempt}/{MaxAttempts}. Retrying in {DelayMs}ms. Query: {Query}",
                        attempt,
                        MaxQueryAttempts,
                        delay.TotalMilliseconds,
                        sql);

                    await Task.Delay(delay);
                    continue;
                }

                _logger.LogError(
                    ex,
                    "BigQuery query failed after {MaxAttempts} attempts: {Query}",
                    MaxQueryAttempts,
                    sql);
                // Rethrows with the original stack trace, so callers see the underlying BigQuery
                // exception.
                throw;
            }
            catch (Exception ex)
            {
                // Non-transient errors are logged and rethrown at once, with no retry.
                _logger.LogError(ex, "BigQuery error occurred while executing query: {Query}", sql);
                throw;
            }
        }

        throw new InvalidOperationException(
            "BigQuery query failed after all retry attempts.");
    }

    private async Task<List<Dictionary<string, object?>>> ExecuteQueryOnceAsync(
        string sql,
        Dictionary<string, object>? parameters,
        int? timeoutSeconds)
    {
        // Parsing here means a malformed connection string surfaces on every call, not at
        // construction.
        var connectionInfo = BigQueryConnectionInfo.Parse(_connectionString);
        sql = BigQuerySqlScope.ApplyInformationSchemaScope(sql, connectionInfo);
        // A new client is created for each attempt and released in the finally block below.
        var client = BigQueryClientFactory.Create(connectionInfo);

        try
        {
            var bigQueryParameters = BuildParameters(parameters);
            // Query-result caching is disabled so every query runs against current data.
            var jobOptions = new QueryOptions
            {
                UseQueryCache = false,
            };
            // Submits the job; the parameters are bound by the names taken from the dictionary
            // keys.
            var job = await client.CreateQueryJobAsync(
                sql,
                bigQueryParameters,
                jobOptions);

            if (timeoutSeconds.HasValue)
            {
                // Bound the whole client-side poll so it can't outlive the caller's deadline.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds.Value));
                // The token only stops local polling when it fires, so the server job is asked to
                // stop and the error is raised as non-transient so the statement is not resubmitted.
                try
                {
                    // The token bounds only the wait for completion; the job was already submitted
                    // above.
                    job = await job.PollUntilCompletedAsync(cancellationToken: cts.Token);
                }
                catch (OperationCanceledException) when (cts.IsCancellationRequested)
                {
                    // Stops the server-side job before the timeout is reported. The replacement
                    // message contains none of the words IsTransientQueryError looks for.
                    await job.CancelAsync();
                    throw new InvalidOperationException(
                        $"BigQuery job {job.Reference.JobId} did not complete within {timeoutSeconds.Value} seconds.");
                }
            }
            else
            {
                // Without a caller timeout, this method puts no time limit on polling.
                job = await job.PollUntilCompletedAsync();
            }

            // A job-level error becomes an InvalidOperationException carrying the server message.
            // If that message mentions a timeout or cancellation, the retry loop still treats it
            // as transient.
            if (job.Status?.ErrorResult != null)
            {
                throw new InvalidOperationException(job.Status.ErrorResult.Message);
            }

            // Fetches the rows of the completed job by its reference.
            var results = await client.GetQueryResultsAsync(job.Reference);
            return MapResults(results);
        }
        finally
        {
            // Runs on success and on every exception path, including the timeout and job-error
            // throws.
            client?.Dispose();
        }
    }

    private static BigQueryParameter[] BuildParameters(Dictionary<string, object>? parameters)
    {
        // A null or empty dictionary gives an empty array, so the query runs without parameters.
        if (parameters is not { Count: > 0 })
        {
            return [];
        }

        return parameters
            .Select(param =>
                new BigQueryParameter(param.Key, InferDbType(param.Value), param.Value))
            .ToArray();
    }

    /// <summary>
    /// Maps by runtime type. For example, 5 becomes Int64, 2.5m becomes Float64 and true becomes
    /// Bool. Any other value, including DateTime or null, is sent as String.
    /// </summary>
    private static BigQueryDbType InferDbType(object? value)
    {
        return value switch
        {
            int or long or short or byte => BigQueryDbType.Int64,
            float or double or decimal => BigQueryDbType.Float64,
            bool => BigQueryDbType.Bool,
            _ => BigQueryDbType.String
        };
    }

    private static List<Dictionary<string, object?>> MapResults(BigQueryResults results)
    {
        var rows = new List<Dictionary<string, object?>>();

        // A result with no schema fields gives an empty list without enumerating any rows.
        if (results.Schema?.Fields == null || results.Schema.Fields.Count == 0)
        {
            return rows;
        }

        foreach (var row in results)
        {
            // Keys are case-insensitive, so callers can read "Name" or "NAME" from the same row.
            var mapped = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < results.Schema.Fields.Count; i++)
            {
                // Each non-null cell is stored as its ToString() text and a null cell stays null,
                // so numbers and dates come back as strings.
                mapped[results.Schema.Fields[i].Name] = row[i]?.ToString();
            }

            rows.Add(mapped);
        }

        return rows;
    }
}
