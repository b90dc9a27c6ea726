/*
 * Builds Snowflake SQL text to create, run, describe, suspend, resume and drop container services
 * and compute pools, and sends every statement through the one IDbExecutor given to the
 * constructor. State-changing commands return an SpcsOperationResult whose success flag comes from
 * matching the returned scalar text against known message fragments. Read methods map result rows
 * by column name into records or strings. Those read methods catch any exception, log it when a
 * logger exists, and return null or an empty list. The create and job methods turn only Snowflake
 * database errors into failed results, while suspend, resume and drop let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Snowflake.Data.Client;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Databases.Utils;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;

namespace Snowflake.SnowConvert.Databases.Snowflake.Spcs;

/// <summary>
/// SPCS service and compute pool management.
/// </summary>
public class SpcsManager : ISpcsManager
{
    /// <summary>
    /// Assigned once in the constructor; every query and command in this class runs through it.
    /// </summary>
    private IDbExecutor _dbExecutor;
    private readonly ILogger? _logger;
    /// <summary>
    /// One column key shared by the DESCRIBE SERVICE row reader and the SHOW SERVICE CONTAINERS row
    /// reader.
    /// </summary>
    private const string StatusColumnInServiceDescription = "status";
    private const int CreateServiceTimeoutSeconds = 0; // 0 disables command timeout; SPCS creation can take several minutes.

    public SpcsManager(IDbExecutor executor, ILogger? logger = null)
    {
        _dbExecutor = executor;
        _logger = logger;
    }

    /// <summary>
    /// Embeds the specification between $$ delimiters so it goes to Snowflake as a dollar-quoted
    /// literal, then appends the optional clauses; success is judged only from the returned message
    /// text.
    /// </summary>
    public async Task<SpcsOperationResult> CreateServiceFromSpecificationAsync(
        string computePoolName,
        SnowflakeIdentifier serviceName,
        string specification,
        string? queryWarehouse = null,
        bool ifNotExists = false,
        IReadOnlyList<string>? externalAccessIntegrations = null)
    {
        try
        {
            // The padding spaces only add extra whitespace to the SQL; when the flag is false the
            // clause is empty and the command stays valid.
            var ifNotExistsClause = ifNotExists ? " IF NOT EXISTS " : "";
            var queryWarehouseExpr = string.IsNullOrEmpty(queryWarehouse) ? string.Empty : " QUERY_WAREHOUSE = " + queryWarehouse;
            // Names are joined without quoting: ["A","B"] gives " EXTERNAL_ACCESS_INTEGRATIONS =
            // (A, B)", and a null or empty list adds nothing.
            var eaiExpr = externalAccessIntegrations is { Count: > 0 }
                ? " EXTERNAL_ACCESS_INTEGRATIONS = (" + string.Join(", ", externalAccessIntegrations) + ")"
                : string.Empty;

            // Clause order is fixed: specification block, then external access integrations, then
            // QUERY_WAREHOUSE, all after the closing $$.
            var serviceCreationCmd =
                $"CREATE SERVICE {ifNotExistsClause} {serviceName.AsFullyQualifiedName} IN COMPUTE POOL {computePoolName} FROM SPECIFICATION \n$$\n{specification}\n$$\n"
                + eaiExpr + queryWarehouseExpr;

            // Passes no parameters and the zero timeout from CreateServiceTimeoutSeconds, so a
            // slow creation is not cut off client-side.
            var result = await _dbExecutor.ExecuteScalarAsync<string>(serviceCreationCmd, null, CreateServiceTimeoutSeconds);

            return new SpcsOperationResult(ServiceCreationResultIndicatesSuccess(result), result);
        }
        catch (Exception e)
        {
            // Only an error that contains a Snowflake database exception becomes a failed result
            // carrying that message; anything else is rethrown unchanged.
            var snowEx = e.GetInnermostSnowflakeDbException();
            if (snowEx != null)
            {
                return new SpcsOperationResult(false, snowEx.Message);
            }
            throw;
        }
    }

    /// <summary>
    /// Runs a job from a specification template whose placeholders are filled by the USING clause;
    /// unlike service creation, no timeout argument is passed, so the executor's default applies.
    /// </summary>
    public async Task<SpcsOperationResult> ExecuteJobService(
        string computePoolName, 
        SnowflakeIdentifier jobName, 
        string specificationTemplate, 
        Dictionary<string, object> specificationParameters, 
        string? queryWarehouse = null, 
        bool isAsync = true)
    {
        try
        {
            var queryWarehouseExpr = string.IsNullOrEmpty(queryWarehouse) ? string.Empty : " QUERY_WAREHOUSE = " + queryWarehouse;
            // The ASYNC clause is always written, as TRUE or FALSE, so the job's wait mode never
            // depends on a server default.
            var asyncClause = " ASYNC = " + (isAsync ? "TRUE" : "FALSE");

            // Statement order: template block, USING(...) (omitted when there are no parameters),
            // NAME, optional QUERY_WAREHOUSE, then ASYNC.
            var additionJobServiceSpec = @"EXECUTE JOB SERVICE IN COMPUTE POOL " + computePoolName 
                + " FROM SPECIFICATION_TEMPLATE \n$$\n" + specificationTemplate + "\n$$\n" + CreateUsingClause(specificationParameters)
                + " NAME = " + jobName.AsFullyQualifiedName + queryWarehouseExpr + asyncClause;

            var result = await _dbExecutor.ExecuteScalarAsync<string>(additionJobServiceSpec);
            // Reuses the creation success check, so text starting with "Started" counts as success
            // here too.
            return new SpcsOperationResult(ServiceCreationResultIndicatesSuccess(result), result);
        }
        catch (Exception e)
        {
            var snowEx = e.GetInnermostSnowflakeDbException();
            if (snowEx != null)
            {
                return new SpcsOperationResult(false, snowEx.Message);
            }
            throw;
        }
    }

    /// <summary>
    /// Polls GetServiceStatus every frequency interval: RUNNING returns true, FAILED or DONE return
    /// false, and any other value, including UNKNOWN when the service cannot be described, waits
    /// and polls again.
    /// </summary>
    public async Task<bool> WaitUntilServiceIsRunning(SnowflakeIdentifier serviceName, TimeSpan frequency)
    {
        for (; ;)
        {
            var state = await GetServiceStatus(serviceName);
            switch (state)
            {
                case "RUNNING": return true;
                case "FAILED":
                case "DONE": return false;
                default: await Task.Delay(frequency); break;
            }
        }
    }

    /// <summary>
    /// Reads only the first DESCRIBE SERVICE row; any exception or an empty result gives null,
    /// which callers cannot tell apart from a missing service.
    /// </summary>
    public async Task<SpcsServiceInfo?> GetServiceInfoAsync(SnowflakeIdentifier serviceName)
    {
        try
        {
            var stmt = $"DESCRIBE SERVICE {serviceName.AsFullyQualifiedName}";
            var rows = await _dbExecutor.ExecuteQueryAsync(stmt);
            if (rows.Count == 0)
            {
                return null;
            }

            var row = rows[0];
            // A missing status column yields "UNKNOWN" rather than null, so SpcsServiceInfo always
            // carries a status string.
            var status = row.GetValueOrDefault(StatusColumnInServiceDescription)?.ToString() ?? "UNKNOWN";
            var spec = row.GetValueOrDefault("spec")?.ToString();
            var computePool = row.GetValueOrDefault("compute_pool")?.ToString();
            var queryWarehouse = row.GetValueOrDefault("query_warehouse")?.ToString();
            var owner = row.GetValueOrDefault("owner")?.ToString();
            var eaiRaw = row.GetValueOrDefault("external_access_integrations");
            // The raw column value may be text or a collection; the parser below handles both.
            var externalAccessIntegrations = ParseExternalAccessIntegrations(eaiRaw);

            return new SpcsServiceInfo(
                status,
                spec,
                computePool,
                queryWarehouse,
                externalAccessIntegrations,
                string.IsNullOrWhiteSpace(owner) ? null : owner);
        }
        catch (Exception ex)
        {
            // DESCRIBE SERVICE errors (e.g. service does not exist) are treated as "not found".
            _logger?.LogWarning(ex, "DESCRIBE SERVICE failed for {ServiceName}; treating as not found.", serviceName.AsFullyQualifiedName);
            return null;
        }
    }

    /// <summary>
    /// Database and schema are inserted as given; rows with a blank or missing name are skipped,
    /// and a failure logs at debug level and returns an empty list.
    /// </summary>
    public async Task<IReadOnlyList<string>> ListServiceNamesAsync(string database, string schema)
    {
        try
        {
            var stmt = $"SHOW SERVICES IN SCHEMA {database}.{schema}";
            var rows = await _dbExecutor.ExecuteQueryAsync(stmt);
            var names = new List<string>();
            foreach (var row in rows)
            {
                var name = row.GetValueOrDefault("name")?.ToString();
                if (!string.IsNullOrWhiteSpace(name))
                {
                    names.Add(name);
                }
            }
            return names;
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "SHOW SERVICES failed for {Database}.{Schema}; treating as no services.", database, schema);
            return Array.Empty<string>();
        }
    }

    /// <summary>
    /// Builds one SpcsContainerStatus per result row, with defaults so a sparse row still produces
    /// a record.
    /// </summary>
    public async Task<IReadOnlyList<SpcsContainerStatus>> GetServiceContainersAsync(SnowflakeIdentifier serviceName)
    {
        try
        {
            var stmt = $"SHOW SERVICE CONTAINERS IN SERVICE {serviceName.AsFullyQualifiedName}";
            var rows = await _dbExecutor.ExecuteQueryAsync(stmt);
            var containers = new List<SpcsContainerStatus>();
            foreach (var row in rows)
            {
                // A missing container name becomes an empty string and a missing status becomes
                // "UNKNOWN".
                var containerName = row.GetValueOrDefault("container_name")?.ToString() ?? string.Empty;
                var status = row.GetValueOrDefault(StatusColumnInServiceDescription)?.ToString() ?? "UNKNOWN";
                var message = NullIfBlank(row.GetValueOrDefault("message")?.ToString());
                // Text "3" gives 3, while a missing or non-numeric value such as "" gives null
                // instead of 0.
                int? restartCount = int.TryParse(row.GetValueOrDefault("restart_count")?.ToString(), out var parsed) ? parsed : null;
                containers.Add(new SpcsContainerStatus(containerName, status, message, restartCount));
            }
            return containers;
        }
        catch (Exception ex)
        {
            // SHOW SERVICE CONTAINERS failures are treated as an empty container list.
            _logger?.LogWarning(ex, "SHOW SERVICE CONTAINERS failed for {ServiceName}; treating as no containers.", serviceName.AsFullyQualifiedName);
            return Array.Empty<SpcsContainerStatus>();
        }
    }

    /// <summary>
    /// "  OOMKilled  " gives "OOMKilled", and null or "   " gives null.
    /// </summary>
    private static string? NullIfBlank(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    /// <summary>
    /// Returns "UNKNOWN" both when GetServiceInfoAsync returns null and when the status column was
    /// missing.
    /// </summary>
    public async Task<string> GetServiceStatus(SnowflakeIdentifier serviceName)
    {
        var info = await GetServiceInfoAsync(serviceName);
        return info?.Status ?? "UNKNOWN";
    }

    /// <summary>
    /// No try/catch here, so executor exceptions reach the caller; success needs one of the alter
    /// message fragments.
    /// </summary>
    public async Task<SpcsOperationResult> SuspendService(SnowflakeIdentifier serviceName)
    {
        var suspendServiceCommand = $"ALTER SERVICE {serviceName.AsFullyQualifiedName} SUSPEND";
        var result = await _dbExecutor.ExecuteScalarAsync<string>(suspendServiceCommand);

        return new SpcsOperationResult(ServiceAlterResultIndicatesSuccess(result), result);
    }

    public async Task<SpcsOperationResult> ResumeService(SnowflakeIdentifier serviceName)
    {
        // Same flow as SuspendService, with RESUME in place of SUSPEND.
        var resumeServiceCommand = $"ALTER SERVICE {serviceName.AsFullyQualifiedName} RESUME";
        var result = await _dbExecutor.ExecuteScalarAsync<string>(resumeServiceCommand);

        return new SpcsOperationResult(ServiceAlterResultIndicatesSuccess(result), result);
    }

    /// <summary>
    /// IF EXISTS lets dropping a missing service go ahead without an error; success is judged by
    /// the deletion message check.
    /// </summary>
    public async Task<SpcsOperationResult> DropServiceIfExists(SnowflakeIdentifier serviceName)
    {
        var dropServiceCommand = $"DROP SERVICE IF EXISTS {serviceName.AsFullyQualifiedName}";
        var result = await _dbExecutor.ExecuteScalarAsync<string>(dropServiceCommand);

        return new SpcsOperationResult(ServiceDeletionResultIndicatesSuccess(result), result);
    }

    /// <summary>
    /// Quotes the name for the LIKE literal, so O'POOL becomes 'O''POOL', and a null name gives
    /// LIKE ''. Only the first matching row's state is read, and any failure returns null.
    /// </summary>
    public async Task<string?> GetComputePoolState(string computePoolName)
    {
        try
        {
            var stmt = $"SHOW COMPUTE POOLS LIKE '{computePoolName?.Replace("'", "''")}'";
            var rows = await _dbExecutor.ExecuteQueryAsync(stmt);
            if (rows.Count == 0)
            {
                return null;
            }

            var row = rows[0];
            return row.GetValueOrDefault("state")?.ToString();
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "SHOW COMPUTE POOLS failed for {ComputePool}; treating state as unknown.", computePoolName);
            return null;
        }
    }

    /// <summary>
    /// Accepts a boolean column value directly, or text such as "true" or "False" that
    /// bool.TryParse understands; anything else, no rows, or an error gives null.
    /// </summary>
    public async Task<bool?> GetComputePoolAutoResume(string computePoolName)
    {
        try
        {
            var stmt = $"SHOW COMPUTE POOLS LIKE '{computePoolName?.Replace("'", "''")}'";
            var rows = await _dbExecutor.ExecuteQueryAsync(stmt);
            if (rows.Count == 0)
            {
                return null;
            }

            var row = rows[0];
            var autoResume = row.GetValueOrDefault("auto_resume");
            if (autoResume is bool b)
            {
                return b;
            }
            if (autoResume != null && bool.TryParse(autoResume.ToString(), out var parsed))
            {
                return parsed;
            }
            return null;
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "SHOW COMPUTE POOLS failed for {ComputePool}; treating auto_resume as unknown.", computePoolName);
            return null;
        }
    }

    /// <summary>
    /// IF EXISTS means a missing pool does not cause an SQL error; the result then rests on the
    /// alter message check.
    /// </summary>
    public async Task<SpcsOperationResult> ResumeComputePool(string computePoolName)
    {
        var resumeComputePoolCommand = $"ALTER COMPUTE POOL IF EXISTS {computePoolName} RESUME";
        var result = await _dbExecutor.ExecuteScalarAsync<string>(resumeComputePoolCommand);

        return new SpcsOperationResult(ServiceAlterResultIndicatesSuccess(result), result);
    }

    /// <summary>
    /// Empty input gives an empty string, so no USING clause is emitted. Otherwise each entry
    /// becomes key =&gt; literal, joined by commas with a trailing space.
    /// </summary>
    private static string CreateUsingClause(Dictionary<string, object> specificationParameters)
    {
        if (specificationParameters.Count == 0)
        {
            return string.Empty;
        }

        var usingClause = specificationParameters.Select(kvp =>
        {
            if (kvp.Value is string s)
            {
                // String values are JSON-quoted into single-quoted SQL literals; escape backslashes and single quotes.
                return kvp.Key + " => '" + JsonConvert.SerializeObject(s).Replace("\\", "\\\\").Replace("'", "''") + "'";
            }
            // Non-string values are serialized to JSON and dollar-quoted: count = 5 gives count =>
            // $$5$$, and a list gives $$["a","b"]$$.
            return kvp.Key + " => $$" + JsonConvert.SerializeObject(kvp.Value) + "$$";
        });
        // Example: {image: a'b, n: 5} gives USING(image => '"a''b"',n => $$5$$) with the JSON
        // quotes kept inside the SQL literal.
        return $"USING({string.Join(",", usingClause)}) ";
    }

    /// <summary>
    /// Null is failure; success means the text starts with "Started", ends with "successfully
    /// created.", or contains "statement succeeded." anywhere.
    /// </summary>
    private static bool ServiceCreationResultIndicatesSuccess(string? result)
    {
        if (result == null)
        {
            return false;
        }
        return result.StartsWith("Started") || result.EndsWith("successfully created.") || result.Contains("statement succeeded.");
    }

    /// <summary>
    /// Null is failure; success means the text contains either fragment, so it can appear anywhere
    /// in the message.
    /// </summary>
    private static bool ServiceAlterResultIndicatesSuccess(string? result)
    {
        if (result == null)
        {
            return false;
        }
        return result.Contains("Statement executed successfully") || result.Contains("statement succeeded.");
    }

    /// <summary>
    /// Null is failure; success means the text starts with "Drop statement executed successfully"
    /// or ends with "successfully dropped.".
    /// </summary>
    private static bool ServiceDeletionResultIndicatesSuccess(string? result)
    {
        if (result == null)
        {
            return false;
        }
        return result.StartsWith("Drop statement executed successfully") || result.EndsWith("successfully dropped.");
    }

    /// <summary>
    /// Parses the value of the <c>external_access_integrations</c> column
    /// returned by <c>DESCRIBE SERVICE</c>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Accepted formats:
    /// </para>
    /// <list type="bullet">
    ///   <item><description>
    ///     Unquoted list, e.g. <c>[DL_DEMO_EAI, DL_DEMO_S3_EAI]</c>.
    ///   </description></item>
    ///   <item><description>
    ///     JSON array, e.g. <c>["DL_DEMO_EAI","DL_DEMO_S3_EAI"]</c>.
    ///   </description></item>
    ///   <item><description>
    ///     Already-parsed collection.
    ///   </description></item>
    /// </list>
    /// </remarks>
    private static IReadOnlyList<string> ParseExternalAccessIntegrations(object? raw)
    {
        if (raw == null)
        {
            return Array.Empty<string>();
        }

        // Already a parsed list. Avoid matching plain strings.
        if (raw is not string && raw is System.Collections.IEnumerable enumerable)
        {
            var entries = new List<string>();
            foreach (var item in enumerable)
            {
                // Whitespace is trimmed before the quotes, so an item ' "EAI_A" ' gives EAI_A;
                // blank items are dropped.
                var entry = item?.ToString()?.Trim().Trim('"', '\'');
                if (!string.IsNullOrWhiteSpace(entry))
                {
                    entries.Add(entry!);
                }
            }
            return entries;
        }

        var text = raw.ToString()?.Trim() ?? string.Empty;
        // Blank text and "[]" return early, so neither reaches JSON parsing.
        if (text.Length == 0 || text == "[]")
        {
            return Array.Empty<string>();
        }

        // JSON array is tried first so it wins over the identifier scan below.
        try
        {
            // Valid JSON that is not an array, such as a bare string or an object, skips this
            // branch and goes on to identifier scanning.
            if (JsonConvert.DeserializeObject(text) is JArray arr)
            {
                var names = new List<string>();
                names.AddRange(arr.Select(token => token.ToString().Trim()).Where(name => !string.IsNullOrWhiteSpace(name)));
                return names;
            }
        }
        catch (JsonException)
        {
            // Not valid JSON — fall through to identifier scanning.
        }

        // Snowflake identifier pattern (NAME or schema.NAME). Keeps separators/brackets/quotes
        // out of the returned names.
        var identifierPattern = new Regex(@"[A-Za-z_][\w$]*(?:\.[A-Za-z_][\w$]*)*", RegexOptions.CultureInvariant);
        var namesFromText = new List<string>();
        // "[EAI_1, db.EAI_2]" yields EAI_1 and db.EAI_2; text with no identifier yields an empty
        // list.
        namesFromText.AddRange(identifierPattern.Matches(text).Select(match => match.Value));
        return namesFromText;
    }
}
