using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Parsers;

/// <summary>
/// Reads Redshift <c>useractivitylog*</c> files (plain-text CloudWatch logs) and
/// extracts <c>LOG:</c> lines that contain SQL statements.
/// </summary>
/// <remarks>
/// Entry point: staged files named <c>useractivitylog*</c>.
/// Format reference:
/// <see href="https://docs.aws.amazon.com/redshift/latest/mgmt/db-auditing.html"/>.
/// </remarks>
internal class S3UserActivityLogReadStrategy(
    IScaiLogger logger,
    Regex statementPattern) : IQueryLogReadStrategy
{
    private readonly IScaiLogger _logger = logger;
    private readonly Regex _statementPattern = statementPattern;
    /// <summary>
    /// Group 1 captures an optional text prefix ending in ':' before the quoted UTC timestamp;
    /// group 2 is everything after "LOG:", which becomes the first line of the statement.
    /// </summary>
    private static readonly Regex LogEntryPattern = new(
        @"^(?:(.*?):)?'[\d\-T:.]+Z UTC \[.*?\]' LOG:\s*(.*)",
        RegexOptions.Compiled);

    /// <inheritdoc />
    public async IAsyncEnumerable<string> ReadStatementsAsync(
        string filePath,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        _logger.Debug($"Reading Redshift activity log: {filePath}");

        // Taken from the most recent matching entry, so continuation lines are stripped of the
        // prefix of the entry they belong to.
        string? carriagePrefix = null;
        string? currentStatement = null;

        // Lines that come before the first log entry have no statement to attach to and are
        // dropped.
        await foreach (var line in ReadLinesAsync(filePath, cancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();

            var match = LogEntryPattern.Match(line);
            if (match.Success)
            {
                // A new log entry: emit the buffered statement before moving on
                if (currentStatement is not null && IsRelevantStatement(currentStatement))
                {
                    yield return currentStatement;
                }
                // When the entry has no prefix, group 1 is still successful with an empty value,
                // so the prefix becomes the empty string and stripping then only removes a leading
                // ':'.
                carriagePrefix = match.Groups[1].Value;
                currentStatement = match.Groups[2].Value;
            }
            else if (currentStatement is not null)
            {
                // Continuation line: strip the entry prefix if present
                var cleaned = StripPrefix(line, carriagePrefix);
                // Multi-line SQL is rebuilt by joining lines with '\n', whatever line ending the
                // file used.
                currentStatement = currentStatement + "\n" + cleaned;
            }
        }

        // Flush the last buffered statement
        if (currentStatement is not null && IsRelevantStatement(currentStatement))
        {
            yield return currentStatement;
        }
    }

    /// <summary>
    /// Removes the first occurrence of <paramref name="prefix"/> at the start of
    /// <paramref name="line"/> followed by an optional <c>:</c> separator.
    /// Returns the line unchanged when the prefix does not match.
    /// </summary>
    private static string StripPrefix(string line, string? prefix)
    {
        if (prefix is null || !line.StartsWith(prefix, StringComparison.Ordinal))
            return line;
        var stripped = line[prefix.Length..];
        // A leading ':' is removed once after the prefix, matching the "prefix:" form the entry
        // pattern expects.
        return stripped.StartsWith(':') ? stripped[1..] : stripped;
    }

    /// <summary>
    /// Statements that fail the injected pattern are dropped without any message; an entry is
    /// tested only after all of its continuation lines have been added.
    /// </summary>
    private bool IsRelevantStatement(string statement) => _statementPattern.IsMatch(statement);

    private static async IAsyncEnumerable<string> ReadLinesAsync(
        string filePath,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        using var reader = new StreamReader(filePath);
        string? line;
        while ((line = await reader.ReadLineAsync(cancellationToken)) is not null)
            yield return line;
    }
}
