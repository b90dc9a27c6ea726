using System.Globalization;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.CopyIntoService;

/// <summary>
/// Builds and runs the COPY INTO statement of one table on the Snowflake executor and adds up the
/// per-file rows it returns. Subclasses say where the staged files are and how they are selected.
/// </summary>
public abstract class CopyIntoServiceBase : ICopyIntoService
{
    private const string LoadedStatus = "LOADED";

    private readonly IDbExecutor _snowflakeDbExecutor;
    private readonly ILogger _logger;

    protected CopyIntoServiceBase(IDbExecutor snowflakeDbExecutor, ILogger logger)
    {
        _snowflakeDbExecutor = snowflakeDbExecutor;
        _logger = logger;
    }

    public async Task<CopyIntoSummary> ExecuteCopyIntoAsync(CopyIntoSettings settings)
    {
        var statement = BuildCopyIntoStatement(settings);
        _logger.LogInformation("Loading table {Table} from {StagePath}", settings.TableMetadata, settings.StagePath);
        _logger.LogDebug("COPY INTO statement: {Statement}", statement);

        var rows = await _snowflakeDbExecutor.ExecuteQueryAsync(statement);
        var summary = Summarize(rows);

        _logger.LogInformation(
            "COPY INTO for table {Table} processed {Files} file(s): {RowsLoaded} of {RowsParsed} row(s) loaded, {Errors} error(s), {FailedFiles} failed file(s)",
            settings.TableMetadata, summary.TotalFilesProcessed, summary.TotalRowsLoaded, summary.TotalRowsParsed,
            summary.TotalErrorsSeen, summary.TotalFailedFiles);
        return summary;
    }

    /// <summary>
    /// The location the files are read from, for example <c>@~/path/</c>.
    /// </summary>
    protected abstract string GetStageLocation(CopyIntoSettings settings);

    /// <summary>
    /// Select-list expressions over the staged file (<c>$1:column</c>) when the files must be
    /// transformed while loading, or null to load them as they are.
    /// </summary>
    protected virtual IReadOnlyList<string>? GetTransformationExpressions(CopyIntoSettings settings) => null;

    protected static string GetTargetTableName(TableMetadata tableMetadata)
        => $"{SnowflakeIdentifierHelper.NormalizeIdentifier(tableMetadata.TargetSchema)}.{SnowflakeIdentifierHelper.NormalizeIdentifier(tableMetadata.TargetName)}";

    /// <summary>
    /// Quotes a stage location as a string literal so paths with special characters stay whole.
    /// </summary>
    protected static string QuoteStageLocation(string location) => $"'{location.Replace("'", "''")}'";

    private string BuildCopyIntoStatement(CopyIntoSettings settings)
    {
        var tableMetadata = settings.TableMetadata;
        var stageLocation = GetStageLocation(settings);
        var transformation = GetTransformationExpressions(settings);
        var sql = new StringBuilder();

        sql.Append("COPY INTO ").Append(GetTargetTableName(tableMetadata));
        if (transformation is null)
        {
            sql.Append("\nFROM ").Append(stageLocation);
        }
        else
        {
            // A transformation loads by position, so the target columns are listed in the order
            // of the expressions (the source ordinal order).
            var targetColumns = tableMetadata.Columns
                .OrderBy(OrdinalPosition)
                .Select(c => SnowflakeIdentifierHelper.NormalizeIdentifier(c.Name));
            sql.Append(" (").Append(string.Join(", ", targetColumns)).Append(')');
            sql.Append("\nFROM (SELECT ").Append(string.Join(", ", transformation))
                .Append(" FROM ").Append(stageLocation).Append(')');
        }

        if (settings.FileFormatOptions.Count > 0)
        {
            sql.Append("\nFILE_FORMAT = (")
                .Append(string.Join(" ", settings.FileFormatOptions.Select(o => $"{o.Key} = {FormatOptionValue(o.Value)}")))
                .Append(')');
        }

        // Snowflake refuses MATCH_BY_COLUMN_NAME together with a transformation query.
        if (transformation is null && !string.IsNullOrWhiteSpace(settings.MatchByColumnName))
        {
            sql.Append("\nMATCH_BY_COLUMN_NAME = ").Append(settings.MatchByColumnName);
        }

        sql.Append("\nPURGE = ").Append(settings.Purge ? "TRUE" : "FALSE").Append(';');
        return sql.ToString();
    }

    private static int OrdinalPosition(ColumnMetadata column) => column switch
    {
        ColumnMetadataRedshift redshift => redshift.OrdinalPosition,
        ColumnMetadataSqlServer sqlServer => sqlServer.OrdinalPosition,
        _ => 0
    };

    private static string FormatOptionValue(object value) => value switch
    {
        bool flag => flag ? "TRUE" : "FALSE",
        string text => $"'{text.Replace("'", "''")}'",
        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
        _ => $"'{value?.ToString()?.Replace("'", "''")}'"
    };

    /// <summary>
    /// COPY INTO returns one row per file (file, status, rows_parsed, rows_loaded, errors_seen ...);
    /// when there is nothing to load it returns a single row with only a status message.
    /// </summary>
    private static CopyIntoSummary Summarize(List<Dictionary<string, object>> rows)
    {
        long files = 0, rowsParsed = 0, rowsLoaded = 0, errorsSeen = 0;
        var failedFiles = new List<string>();

        foreach (var row in rows)
        {
            var values = new Dictionary<string, object>(row, StringComparer.OrdinalIgnoreCase);
            if (!values.TryGetValue("file", out var file) || file is null)
            {
                continue;
            }

            files++;
            rowsParsed += ToLong(values.GetValueOrDefault("rows_parsed"));
            rowsLoaded += ToLong(values.GetValueOrDefault("rows_loaded"));
            errorsSeen += ToLong(values.GetValueOrDefault("errors_seen"));

            var status = values.GetValueOrDefault("status")?.ToString();
            if (!string.Equals(status, LoadedStatus, StringComparison.OrdinalIgnoreCase))
            {
                failedFiles.Add(file.ToString()!);
            }
        }

        return new CopyIntoSummary
        {
            TotalFilesProcessed = files,
            TotalRowsParsed = rowsParsed,
            TotalRowsLoaded = rowsLoaded,
            TotalErrorsSeen = errorsSeen,
            FailedFiles = failedFiles
        };
    }

    private static long ToLong(object? value)
        => value is null or DBNull ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
}
