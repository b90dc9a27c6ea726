using System.Diagnostics;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using System.Runtime.CompilerServices;
using System.IO.Abstractions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;

namespace Snowflake.SnowConvert.Testing.Seed.Parsers;

/// <summary>
/// Parses execution logs to extract procedure calls using AST-based parsing
/// </summary>
internal class QueryLogParser : IQueryLogParser
{
    private readonly IScaiLogger _logger;
    private readonly ICodeUnitRegistryService _codeUnitRegistryService;
    private readonly IFileSystem _fileSystem;
    private readonly ITelemetryService _telemetry;
    private int _trackedParseExceptions;

    public QueryLogParser(
        IScaiLogger logger,
        ICodeUnitRegistryService codeUnitRegistryService,
        IFileSystem fileSystem,
        ITelemetryService telemetry)
    {
        _logger = logger;
        _codeUnitRegistryService = codeUnitRegistryService;
        _fileSystem = fileSystem;
        _telemetry = telemetry;
    }

    /// <summary>
    /// Parses an execution log file and extracts procedure call information using AST parsing.
    /// Streams one row at a time via the strategy's enumerator so DML rows are not retained.
    /// </summary>
    /// <param name="context">Test generation context containing configuration</param>
    /// <param name="stats">Optional stats accumulator the caller downcasts to inspect parse outcomes.</param>
    /// <param name="cancellationToken">Cancellation token for async operation</param>
    /// <returns>Async stream of parsed procedure calls</returns>
    public async IAsyncEnumerable<ProcedureCallInfo> ParseAsync(
        TestGenerationContext context,
        QueryLogParseStats? stats = null,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        var executionLogFilePath = context.ExecutionLogFilePath;
        var languageServiceFactory = context.LanguageServiceFactory;

        if (!_fileSystem.File.Exists(executionLogFilePath))
        {
            var fileNotFoundException = new FileNotFoundException(
                "Log file not found",
                executionLogFilePath);
            _telemetry.TrackException(fileNotFoundException, new { FilePath = executionLogFilePath });
            _logger.Error($"Log file not found: {executionLogFilePath}");
            throw fileNotFoundException;
        }

        var symbolKeyFactory = languageServiceFactory.GetSymbolKeyFactory();
        var callableNames = _codeUnitRegistryService.GetFunctionNames();
        var procedureNames = _codeUnitRegistryService.GetProcedureNames();
        var readStrategy = languageServiceFactory.GetQueryLogReadStrategy(
                               _logger, context.CsvQueryConfiguration, callableNames, procedureNames);
        _logger.Debug($"QueryLogParser configured for {languageServiceFactory.Dialect} using {readStrategy.GetType().Name}");
        var procedureCallNames = _codeUnitRegistryService.GetProcedureCallNames();

        var statementCount = 0;
        var successfulParsings = 0;
        var failedParsings = 0;
        var stopwatch = Stopwatch.StartNew();

        await using var statementEnumerator = readStrategy
            .ReadStatementsAsync(executionLogFilePath, cancellationToken)
            .GetAsyncEnumerator();

        while (await statementEnumerator.MoveNextAsync())
        {
            var statement = statementEnumerator.Current;
            // Checked after MoveNextAsync so a cancelled run stops before parsing the next
            // statement even if the read strategy ignores the token.
            cancellationToken.ThrowIfCancellationRequested();
            // The ordinal counts every statement read, including failed ones, so LogOrdinal values
            // can have gaps but always follow log order.
            var currentOrdinal = ++statementCount;
            var current = ParseStatement(languageServiceFactory, symbolKeyFactory,
                                         statement, procedureCallNames);
            if (current != null)
            {
                successfulParsings++;
                // Keep the original logged text. Matching also compares RawStatement with whitespace
                // normalization at materialization time.
                current.Statement = statement.Trim();
                current.LogOrdinal = currentOrdinal;
                yield return current;
            }
            else
            {
                failedParsings++;
                // Only the first three failures per run are logged with a preview; the rest are
                // counted for the summary and stats.
                if (failedParsings <= 3)
                {
                    // Previews are cut to 100 characters plus "..." to keep logs short for large
                    // statements.
                    var preview = statement.Length > 100 ? string.Concat(statement.AsSpan(0, 100), "...") : statement;
                    _logger.Warning($"Failed to parse statement (#{failedParsings}): {preview}");
                }
            }
        }

        // Summary logging
        _logger.Info($"QueryLogParser: Total statements={statementCount}, Successfully parsed={successfulParsings}, Failed={failedParsings}");
        // Stats are filled only after the enumerator is drained, so a caller that stops early or
        // is cancelled sees no count.
        if (stats != null)
            stats.UnparsedStatementCount = failedParsings;

        _telemetry.TrackEvent("queryLogParseCompleted", new
        {
            DurationMs = stopwatch.ElapsedMilliseconds,
            TotalStatements = statementCount,
            SuccessfulParsings = successfulParsings,
            FailedParsings = failedParsings
        });
    }

    /// <summary>
    /// Parses a single SQL statement to extract procedure call information using AST.
    /// </summary>
    /// <param name="languageServiceFactory">Language-specific service factory.</param>
    /// <param name="symbolKeyFactory">Shared symbol-key factory for procedures and functions.</param>
    /// <param name="statement">SQL statement to parse</param>
    /// <param name="procedureCallNames">Registry-backed executable names used to classify only executable candidates.</param>
    /// <returns>Parsed procedure call info or null if parsing fails</returns>
    private ProcedureCallInfo? ParseStatement(
        ILanguageServiceFactory languageServiceFactory,
        SqlSymbolKeyFactory symbolKeyFactory,
        string statement,
        IReadOnlySet<string> procedureCallNames)
    {
        var parser = languageServiceFactory.GetParser();

        // Blank statements and a factory without a parser both count as failed parsings in
        // ParseAsync.
        if (string.IsNullOrWhiteSpace(statement) || parser is null)
            return null;

        try
        {
            // The statement is trimmed and passed through the dialect hook before parsing; the
            // text stored on the result is the trimmed original, not the prepared one.
            var buffer = new StringBuffer(languageServiceFactory.PrepareLoggedStatement(statement.Trim()));
            var result = parser.Parse("statement", buffer);

            // A null root is treated like a parse failure, as is a statement that parses but holds
            // no matching call.
            if (result?.Root != null)
                return ExtractProcedureCall(languageServiceFactory, symbolKeyFactory, result.Root, procedureCallNames);

            var preview = statement.Length > 100 ? statement[..100] + "..." : statement;
            _logger.Warning($"Parser returned null for statement: {preview}");
            return null;
        }
        catch (Exception ex)
        {
            // The counter lives on the instance, so the three-exception telemetry cap spans every
            // ParseAsync call made through this parser, not one log file.
            if (++_trackedParseExceptions <= 3)
            {
                // The telemetry preview has no trailing "..." unlike the log preview below.
                _telemetry.TrackException(ex, new { StatementPreview = statement.Length > 100 ? statement[..100] : statement });
            }

            var preview = statement.Length > 100 ? statement[..100] + "..." : statement;
            _logger.Error($"Failed to parse statement: {preview}", ex);
            return null;
        }
    }

    /// <summary>
    /// Extracts procedure call information from a parsed AST
    /// </summary>
    private ProcedureCallInfo? ExtractProcedureCall(
        ILanguageServiceFactory languageServiceFactory,
        SqlSymbolKeyFactory symbolKeyFactory,
        ICompound root,
        IReadOnlySet<string> procedureCallNames)
    {
        // The factory complements the shared classifiers with any qualified EXEC/user-function pattern not
        // covered by them (Redshift's qualified user-function calls).
        var callable = languageServiceFactory.FindLoggedCall(root, procedureCallNames);

        if (callable is null)
        {
            return null;
        }

        var symbolKey = symbolKeyFactory.CreateKey(callable);
        // The key may be null; the call is still returned with a null SymbolKey.
        if (symbolKey is {})
        {
            _logger.Debug($"Created symbol key: {symbolKey.Key}");
        }

        // Remove bracket and quote characters so they do not reach the procedure-call or code-unit keys.
        var rawName = callable.GetName()?.GetName(NameFormat.FullyQualified) ?? string.Empty;
        // Stripping brackets and quotes before splitting means "[dbo].[Proc]" yields segments
        // "dbo" and "Proc".
        var procedureName = rawName.Replace("[", "").Replace("]", "").Replace("\"", "");
        var nameSegments = procedureName.Split('.');
        return new ProcedureCallInfo
        {
            ProcedureName = procedureName,
            Schema = languageServiceFactory.ResolveCallSchema(nameSegments),
            Name = nameSegments.Length == 0 ? procedureName : nameSegments[nameSegments.Length - 1],
            SymbolKey = symbolKey,
            Parameters = ExtractParameters(callable)
        };
    }

    private static List<ParameterValue> ExtractParameters(ISqlNodeWithSignatureCall signatureCall)
    {
        IEnumerable<IParameterExpression> parameterExpressions = signatureCall.GetParameterExpressions()
                                                                 ?? Array.Empty<IParameterExpression>();
        var parameters = new List<ParameterValue>();
        var counter = 0;

        // One extraction pass over the typed parameter-expression contract: order, names, and values
        // are all taken from the same sequence.
        foreach (var parameterExpression in parameterExpressions)
        {
            var parameterName = parameterExpression.GetParameterName();
            var expression = parameterExpression.GetExpr();
            // Unnamed arguments are named by position, e.g. the third positional argument becomes
            // "param2"; the counter advances for named ones too.
            var paramName = string.IsNullOrEmpty(parameterName) ? $"param{counter}" : parameterName;

            // Non-literal expressions such as variables or nested calls leave RawValue and Value
            // null.
            var literal = expression as ISqlLiteral;
            var rawLiteral = literal?.GetLiteral(LiteralFormat.Raw);
            // NULL is detected from the anonymized form so a quoted string 'NULL' stays a string
            // value while the bare keyword maps to a null Value, with RawValue still carrying the
            // literal text.
            var isNullLiteral = IsNullKeyword(literal?.GetLiteral(LiteralFormat.Raw));

            var normalizedRawValue = NormalizeRawValue(rawLiteral);
            parameters.Add(new ParameterValue
            {
                Name = paramName,
                RawValue = normalizedRawValue,
                Value = isNullLiteral ? null : ParseValue(normalizedRawValue),
                IsNamed = !string.IsNullOrEmpty(parameterName)  // Preserve named parameter info
            });

            counter++;
        }

        return parameters;
    }

    private static bool IsNullKeyword(string? rawLiteral)
    {
        return rawLiteral is not null &&
               rawLiteral.Trim().Equals("NULL", StringComparison.OrdinalIgnoreCase);
    }

    private static string? NormalizeRawValue(string? rawValue)
    {
        if (string.IsNullOrWhiteSpace(rawValue))
            return rawValue;

        rawValue = rawValue.Trim();

        // T-SQL/PostgreSQL N'' means nvarchar/unicode string.
        // This prefix is not part of the semantic literal value.
        if (rawValue.StartsWith("N'", StringComparison.OrdinalIgnoreCase) ||
            rawValue.StartsWith("N\"", StringComparison.OrdinalIgnoreCase))
        {
            // The length check keeps a bare "N'" or "N\"" as is; from three characters up only the
            // N is dropped, so "N'abc'" becomes "'abc'" and the quote stripping below yields
            // "abc".
            if (rawValue.Length >= 3)
                rawValue = rawValue[1..];
        }

        // Remove surrounding quotes for string literals
        if ((rawValue.StartsWith('\'') && rawValue.EndsWith('\'')) ||
            (rawValue.StartsWith('"') && rawValue.EndsWith('"')))
        {
            // A value like "'" passes both StartsWith and EndsWith with one character, so this
            // would slice an empty-or-negative range; quoted literals reaching here have at least
            // two characters.
            return rawValue[1..^1];
        }

        return rawValue;
    }

    private static object? ParseValue(string? rawValue)
    {
        if (rawValue is null)
            return null;

        // Blank strings are returned untouched rather than trimmed, so an empty quoted literal
        // stays an empty string.
        if (string.IsNullOrWhiteSpace(rawValue))
            return rawValue;

        rawValue = rawValue.Trim();

        // Try numeric types first
        if (int.TryParse(rawValue, out var intValue))
            return intValue;
        if (long.TryParse(rawValue, out var longValue))
            return longValue;
        // NumberStyles.Any also accepts thousands separators, currency symbols and exponents, so
        // "1,000" parses as 1000 rather than falling through to the date or string branches.
        if (decimal.TryParse(rawValue, System.Globalization.NumberStyles.Any,
                             System.Globalization.CultureInfo.InvariantCulture, out var decimalValue))
            return decimalValue;

        // Try date
        if (DateOnly.TryParse(rawValue, out var dateValue))
            return dateValue.ToString("yyyy-MM-dd");

        // Keep as string
        return rawValue;
    }
}
