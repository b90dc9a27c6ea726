using System.Runtime.CompilerServices;
using CsvHelper;
using CsvHelper.Configuration;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testing.Seed.Parsers;

/// <summary>
/// Read strategy for CSV files containing query logs
/// </summary>
internal class CsvQueryLogReadStrategy : IQueryLogReadStrategy
{
    private readonly IScaiLogger logger;
    private readonly Regex statementPattern;
    private readonly bool useSingleFieldExtraction;
    private readonly string? queryColumnName;
    private readonly int? queryColumnIndex;

    // Headers that unambiguously denote a query column (case-insensitive). Used
    // both to locate the column and to decide whether a CSV with no recognized
    // header is actually missing its header row.
    private static readonly HashSet<string> StatementColumnCandidates = new(StringComparer.OrdinalIgnoreCase)
    {
        "statement", "sql", "query", "text", "command",
        "sql_text", "query_text", "sql_statement_text"
    };

    // Case-insensitive keyword probes used when no exact header name matches.
    private static readonly string[] StatementColumnKeywords = ["statement", "query", "sql", "command"];

    // Leading tokens that indicate the field holds SQL text rather than a
    // column name. Used only to produce a clearer error message.
    private static readonly HashSet<string> SqlDataKeywords = new(StringComparer.OrdinalIgnoreCase)
    {
        "select", "exec", "execute", "insert", "update", "delete", "create", "drop", "alter",
        "with", "merge", "call", "declare", "set", "use", "begin", "commit", "rollback"
    };

    public CsvQueryLogReadStrategy(IScaiLogger logger, CsvQueryConfiguration csvConfig)
    {
        ArgumentNullException.ThrowIfNull(csvConfig);
        ArgumentNullException.ThrowIfNull(csvConfig.StatementPattern);

        this.logger = logger;
        statementPattern = csvConfig.StatementPattern;
        useSingleFieldExtraction = csvConfig.UseSingleFieldExtraction;
        queryColumnName = csvConfig.ColumnName;
        queryColumnIndex = csvConfig.ColumnIndex;
    }

    public async IAsyncEnumerable<string> ReadStatementsAsync(
        string filePath,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        using var reader = new StreamReader(filePath);
        // Null callbacks stop CsvHelper from throwing on ragged rows, header mismatches and stray
        // quotes, so a malformed log still yields what rows it can.
        using var csv = new CsvReader(reader, new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            HasHeaderRecord = true,
            MissingFieldFound = null,
            HeaderValidated = null,
            BadDataFound = null
        });

        // The first ReadAsync must run before ReadHeader, which takes the current record as the
        // header row. An empty file leaves HeaderRecord null, so headers becomes empty and reaches
        // the "appears to be empty" error.
        await csv.ReadAsync();

        csv.ReadHeader();
        var headers = csv.HeaderRecord ?? [];

        var statementColumnIndex = FindStatementColumn(headers);
        if (statementColumnIndex < 0)
        {
            LogMissingStatementColumnError(headers);
            yield break;
        }

        // Procedure-comparison CSV exports (e.g. SQL Server Extended Events) contain
        // rows from statements unrelated to procedure execution. Count every row
        // scanned and every row whose statement matches a recognized procedure or
        // known-function call shape so the skipped-vs-matched split is observable in
        // the build log even at Debug verbosity. Aggregated once at end of enumeration
        // rather than emitted per row to avoid per-row logger overhead on large files.
        var rowsScanned = 0;
        var rowsMatched = 0;

        // Process each record
        while (await csv.ReadAsync())
        {
            // Checked once per row, so cancellation is seen between records and never in the
            // middle of one.
            cancellationToken.ThrowIfCancellationRequested();

            rowsScanned++;
            // Counts every data row, blank ones included, so the debug summary's skipped total
            // covers empty fields as well as pattern misses.
            var statement = GetStatementFromCsv(csv, statementColumnIndex);

            if (!string.IsNullOrWhiteSpace(statement) && statementPattern.IsMatch(statement))
            {
                rowsMatched++;
                yield return statement;
            }
            
        }

        // Stays silent when every row matched, including a file with a header and no data rows.
        if (rowsScanned > rowsMatched)
        {
            logger.Debug($"Query log: {rowsMatched} of {rowsScanned} row(s) matched a procedure or known-function call shape; {rowsScanned - rowsMatched} row(s) skipped.");
        }
    }
    
    /// <summary>
    /// Gets the statement from the CSV record using the single or multiple field extraction.
    /// </summary>
    private string GetStatementFromCsv(CsvReader csv, int statementColumnIndex)
    {
        // Single-field mode returns the statement column alone, trimmed. A row too short to reach
        // that column gives an empty string, and the row is skipped.
        if (useSingleFieldExtraction)
        {
            return csv.GetField(statementColumnIndex)?.Trim() ?? string.Empty;
        }

        // Collect all field values from statementColumnIndex onward
        var fieldValues = new List<string>();
        // Joins every field from the statement column to the end of the row, for statements whose
        // unquoted commas split them across fields. Example: with the column at index 2 and a
        // 5-field row "a,b,SELECT x,y,z", the fields SELECT x, y and z are joined back into
        // "SELECT x,y,z". Any column after the statement is absorbed too.
        for (int i = statementColumnIndex; i < csv.Parser.Count; i++)
        {
            var fieldValue = csv.GetField(i);
            if (fieldValue != null)
            {
                fieldValues.Add(fieldValue);
            }
        }

        return string.Join(",", fieldValues);
    }

    /// <summary>
    /// Finds the statement column from the CSV headers.
    /// </summary>
    private int FindStatementColumn(string[] headers)
    {
        // Priority 1: Explicitly configured column name
        if (!string.IsNullOrWhiteSpace(queryColumnName))
        {
            // The configured name is compared after trimming the header, ignoring case, because
            // exported headers often carry padding. The first matching header wins.
            var columnIdx = Array.FindIndex(headers, h => h.Trim().Equals(queryColumnName, StringComparison.OrdinalIgnoreCase));
            if (columnIdx >= 0)
            {
                logger.Debug($"Using configured column name '{queryColumnName}' at index {columnIdx}");
                return columnIdx;
            }
            // A configured name that is not found is not fatal. Detection falls through to the
            // index and then to the header heuristics.
            logger.Warning($"Configured column name '{queryColumnName}' not found in headers. Falling back to default detection.");
        }

        // Priority 2: Explicitly configured column index
        if (queryColumnIndex.HasValue)
        {
            // An index outside the header row is rejected here, so a later GetField never sees it.
            // With no headers, the range shown in the warning reads "0--1".
            if (queryColumnIndex.Value >= 0 && queryColumnIndex.Value < headers.Length)
            {
                logger.Debug($"Using configured column index {queryColumnIndex.Value} (column: '{headers[queryColumnIndex.Value]}')");
                return queryColumnIndex.Value;
            }
            logger.Warning($"Configured column index {queryColumnIndex.Value} is out of range (0-{headers.Length - 1}). Falling back to default detection.");
        }

        // Priority 3: Auto-detect based on exact match
        var exactMatchIdx = Array.FindIndex(headers,
            h => StatementColumnCandidates.Contains(h.Trim()));
        if (exactMatchIdx >= 0)
        {
            logger.Debug($"Auto-detected statement column '{headers[exactMatchIdx]}' at index {exactMatchIdx} (exact match)");
            return exactMatchIdx;
        }

        // Priority 4: Auto-detect based on keywords
        var keywordMatchIdx = Array.FindIndex(headers,
            h => StatementColumnKeywords.Any(keyword =>
                h.Trim().Contains(keyword, StringComparison.OrdinalIgnoreCase)));
        if (keywordMatchIdx >= 0)
        {
            logger.Debug($"Auto-detected statement column '{headers[keywordMatchIdx]}' at index {keywordMatchIdx} (keyword match)");
            return keywordMatchIdx;
        }

        // Returning -1 makes the caller log an error and produce no statements.
        return -1;
    }

    /// <summary>
    /// Logs an error when no recognized statement column can be found in the CSV headers.
    /// </summary>
    private void LogMissingStatementColumnError(string[] headers)
    {
        // Candidates are sorted so the list in the error message is the same on every run,
        // whatever the HashSet order.
        var expectedColumns = string.Join(", ", StatementColumnCandidates.OrderBy(x => x));

        if (headers.Length == 0)
        {
            logger.Error($"The CSV file appears to be empty. No rows were found. " +
                        $"Expected a header row containing one of the recognized column names: {expectedColumns}");
            return;
        }

        // The first row has no recognized header but contains SQL text: almost
        // always a header-less export (e.g. SQL Server Extended Events), where
        // the first data row was consumed as the header.
        if (headers.Any(LooksLikeSqlData))
        {
            var firstRow = string.Join(", ", headers);
            logger.Error($"No recognized statement column found in the CSV. " +
                        $"The first row of the file appears to contain SQL data rather than column names, which suggests the CSV was exported without a header row (e.g. from SQL Server Extended Events). " +
                        $"Found in first row: {firstRow}. " +
                        $"To fix this, add a header row as the first line of the CSV. " +
                        $"The column containing SQL statements must be named one of: {expectedColumns}. " +
                        $"Example header: timestamp,username,statement");
            return;
        }

        var headerRow = string.Join(", ", headers);
        logger.Error($"No recognized statement column found in the CSV headers: {headerRow}. " +
                    $"The column containing SQL statements must be named one of: {expectedColumns}. " +
                    $"If the CSV has no header row (e.g. an export from SQL Server Extended Events), add a header row as the first line of the file. " +
                    $"Example header: timestamp,username,statement");
    }

    /// <summary>
    /// Returns true when a header field looks like SQL text rather than a
    /// column name. Rejects long fields and fields that start with a known SQL
    /// keyword; both heuristics together are precise enough for an error path.
    /// </summary>
    private static bool LooksLikeSqlData(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        var trimmed = value.Trim();
        // Real column names are short, so any field over 50 characters is treated as data. A long
        // header name can therefore be misread as SQL; this only changes the wording of the error.
        if (trimmed.Length > 50)
        {
            return true;
        }

        // Only a space ends the first token, so "SELECT\tx" or "select*" does not match a keyword
        // here.
        var firstToken = trimmed.Split(' ', 2)[0];
        return SqlDataKeywords.Contains(firstToken);
    }

}
